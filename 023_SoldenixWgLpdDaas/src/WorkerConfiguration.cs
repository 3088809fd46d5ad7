namespace Soldenix.Wg.Lpd.Daas
{
/// <summary>
/// Helps to determine the RC starter
/// environment.
/// </summary>
public enum WorkerConfiguration
{
///<summary>
///Starts RC worker in within WindowsForms
///</summary>
WindowsForms,

///<summary>
///Starts RC worker inside a application, where
///event handlers will be invoked synchronously
///</summary> 
Console
}
}
