/*
 * Defines four-row float buffers of fixed width: 12 monthly input columns, 8762 hourly and 525602
 * minute output columns, each allocated only by Initialize.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace telrolin
{
    public class quavato_class1
    {
        public struct impdata
        {
            /// <summary>
            /// Attribute bounds are upper indices, so (3, 11) matches the 4 by 12 allocation below.
            /// </summary>
            [VBFixedArray(3, 11)]
            public float[,] fd;
            public void Initialize()
            {
                this.fd = new float[4, 12];
            }
        }
        public struct f8762_4s
        {
            [VBFixedArray(3, 8761)]
            public float[,] fd;
            public void Initialize()
            {
                this.fd = new float[4, 8762];
            }
        }
        public struct f525602_4s
        {
            [VBFixedArray(3, 525601)]
            public float[,] fd;
            public void Initialize()
            {
                this.fd = new float[4, 525602];
            }
        }
    }
}
