/*
 * Declares option codes as an internal enum; SGA, with value 3, is its only member.
 */
namespace PellaTix
{    
    enum Options
    {
        SGA = 3,            //00000011//Suppress-Go-Ahead
    }
}
