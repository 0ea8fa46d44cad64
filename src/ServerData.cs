/*
 * Holds one server entry; ServerDataManager fills each field from one INI section.
 */
using UnityEngine;

public class ServerData
{
    public ServerData()
    {
    }

    public int ID { get; set; }
    public string Name { get; set; }
    public string IP { get; set; }
    public int Port { get; set; }
    public int Prior { get; set; }
    public int Open { get; set; }
    public ServerState State { get; set; }
}
