using System;

namespace CMS.MacroEngine
{
    /// <summary>
    /// Base class for macro extension containers.
    /// </summary>
    [Obsolete("Use class MacroExtensionContainer<TContainer, TExtension> or its derivate.")]
    public class MacroExtensionContainer<TExtension> : MacroExtensionContainer<MacroExtensionContainer<TExtension>, TExtension>
        where TExtension : MacroExtension
    {
    }
}
