/*
 * Exit codes returned by Main: 1 means success, 0 error.
 */
namespace PellaTix.CLI
{
    enum ProgramResult
    {
        Error = 0,
        Success = 1
    }
}
