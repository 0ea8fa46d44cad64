/// <summary>
/// State of a server in the server list (the STATE number of its section).
/// </summary>
public enum ServerState
{
    Hot = 0,
    Maintain = 1,
    New = 2
}
