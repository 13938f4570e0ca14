using System;

namespace JALNENIA.BIM.RevitCommonLib.Mep
{
    /// <summary>
    /// Values are single bits, so Size | Flux is 5, and each bit can be tested alone.
    /// </summary>
    [Flags]
    public enum DuctTerminalTagContent
    {
        None = 0,
        Size = 1,
        SymbolName = 2,
        Flux = 4
    }
}
