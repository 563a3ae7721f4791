namespace CMS.MacroEngine
{
    /// <summary>
    /// Base class of the macro extensions.
    /// </summary>
    public abstract class MacroExtension
    {
    }


    /// <summary>
    /// Base class of the macro extension containers.
    /// </summary>
    public class MacroExtensionContainer<TContainer, TExtension>
        where TExtension : MacroExtension
    {
    }
}
