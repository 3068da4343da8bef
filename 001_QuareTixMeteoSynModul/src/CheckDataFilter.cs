/*
 * Blanks editor values below 1950 or not boxed as int; other values pass through as their text.
 */
using System;

using Infragistics.Win;

namespace QuareTix.MeteoSynModul
{
    /// <summary>
    /// Filter for valid input in jahrZeile
    /// </summary>
    class CheckDataFilter: IEditorDataFilter
    {

	#region Implementation of IEditorDataFilter

	public object Convert(EditorDataFilterConvertArgs conversionArgs)
	{
	    try
	    {
		// A null or non-int boxed value throws here, and the catch turns it into an empty string.
		int value = (int) conversionArgs.Value;
		if (value < 1950)
		    return string.Empty;
	    }
	    catch (Exception )
	    {
		return string.Empty;
	    }
	    return conversionArgs.Value.ToString();
	}

	#endregion

    }
}
