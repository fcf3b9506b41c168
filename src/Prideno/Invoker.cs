namespace Prideno
{
    /// <summary>
    /// A parameterless call handed to the dispatcher.
    /// </summary>
    public delegate void Invoker();
}
