/*
 * Exposes the LuaBehaviour on the object whose Awake ran last, through a static property. The
 * component is looked up once and then cached.
 */
using UnityEngine;

public class GetLuaBehaviour : MonoBehaviour
{
    private static LuaFramework.LuaBehaviour m_LuaInstance;
    private static GetLuaBehaviour m_Instance = null;

    public static LuaFramework.LuaBehaviour LuaInstance
    {
        get
        {
            if (m_LuaInstance == null)
            {
                m_LuaInstance = m_Instance.GetComponent<LuaFramework.LuaBehaviour>();
            }
            return m_LuaInstance;
        }
    }

    void Awake() 
    {
        m_Instance = this;
    }
    
}
