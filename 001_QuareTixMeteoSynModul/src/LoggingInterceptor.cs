using System.Text;
using Castle.DynamicProxy;
using log4net;
using QuareTix.MeteoSynModul;

/// <summary>
/// This is a class that gives us logging support, by "intercepting" calls. We can have the interceptor
/// log what is going on without actually modifying the code up top.
/// </summary>
public class LoggingInterceptor : IInterceptor
{
    /// <summary>
    /// This might be the single method all interceptors need to implement.
    /// </summary>
    public void Intercept(IInvocation invocation)
    {
        // Log output goes under the logger of the target type, not of the interceptor.
        var logger = LogManager.GetLogger(invocation.TargetType);
        try
        {
            //StringBuilder is buillt for string manipulation, because
            //a new string has to be created each time a string is edited.
            StringBuilder output = null;
            output = new StringBuilder(invocation.TargetType.FullName) //adds the full class name for the current target type
                .Append(".").Append(invocation.Method).Append("(");

            for (int i = 0; i < invocation.Arguments.Length; i++)
            {
                if (i > 0) output.Append(", ");
                // Arguments are appended with their ToString value; null arguments add nothing, so
                // "f(, x)" means a null first argument.
                output.Append(invocation.Arguments[i]);//appends the values of the paramaters 
            }
            output.Append(")");

            logger.Debug(output);//writes the string to the debug log
            // Every intercepted call also raises a Notice, so Notice handlers run before the
            // method itself.
            DomainEvents.Raise(new Notice { Message = output.ToString() });
            // Failures inside the target are logged and raised as a Notice, then rethrown
            // unchanged with the original stack.
            invocation.Proceed(); //proceed means in this instance to call the method

            // A void method gives a null return value, logged as an empty result.
            DomainEvents.Raise(new Notice
            {Message = "Result of " + output + " is: " + invocation.ReturnValue});

            logger.Debug("Result of " + output + " is: " + invocation.ReturnValue);
        }
        catch (System.Exception e)
        {
            DomainEvents.Raise(new Notice { Message = e.Message });
            logger.Error(e);
            throw;
        }
    }
}
