namespace CMS.MacroEngine
{
    /// <summary>
    /// Namespace of macro methods (Math.Method(...)): a singleton whose methods are registered as a container target.
    /// </summary>
    public class MacroNamespace<T>
        where T : MacroNamespace<T>, new()
    {
        private static readonly T mInstance = new T();


        public static T Instance
        {
            get { return mInstance; }
        }
    }


    public class MathNamespace : MacroNamespace<MathNamespace>
    {
    }


    public class SystemNamespace : MacroNamespace<SystemNamespace>
    {
    }


    public class StringNamespace : MacroNamespace<StringNamespace>
    {
    }


    public class ConvertNamespace : MacroNamespace<ConvertNamespace>
    {
    }


    public class UtilNamespace : MacroNamespace<UtilNamespace>
    {
    }
}
