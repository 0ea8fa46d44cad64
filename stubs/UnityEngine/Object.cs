// Stand-in for the engine (Unity): placeholder, replaced by the full engine stand-in.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }
}
