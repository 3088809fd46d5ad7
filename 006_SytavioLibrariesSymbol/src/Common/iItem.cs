/*
 * Exposes a string ID plus line and character position, all get-only.
 */
using System;

namespace Sytavio.Libraries.Symbol.Common
{
    public interface iItem 
    {
        String ID { get; }
        int Line { get; }
        int CharPos { get; }
    }
}
