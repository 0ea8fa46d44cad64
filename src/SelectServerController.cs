/*
 * Fills the server picker. Start shows the two most recently used servers, creates one ServerInfo
 * entry per loaded server under the grid, and then repositions the grid. OnClose only hides the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;


public class SelectServerController : MonoBehaviour
{
	public ServerDataNode m_LastServerID1;
	public ServerDataNode m_LastServerID2;
	public GameObject m_GridParent;
	public List< ServerData> m_ServerDataList; // 服务器列表


	// Use this for initialization
	void Start()
	{
		int serverID=GameConfig.GetInstance().LastServerID1;
		// An ID with no matching server gives null, which ServerDataNode.Refresh shows as a blank
		// entry.
		ServerData serverData = ServerDataManager.GetInstance().GetServerDataByID(serverID);
		m_LastServerID1.Refresh(serverData);

		int serverID2 = GameConfig.GetInstance().LastServerID2;
		ServerData serverData2 = ServerDataManager.GetInstance().GetServerDataByID(serverID2);
		m_LastServerID2.Refresh(serverData2);

		// 初始化所有的serverList
		m_ServerDataList = ServerDataManager.GetInstance().ServerDataList;
		for(int i=0;i<m_ServerDataList.Count;i++)
		{
			GameObject prefabGO=GetLuaBehaviour.LuaInstance.GetGameObject("ServerInfo");
			GameObject parentGO=PublicTools.NewGameObject(prefabGO,Vector3.zero,m_GridParent);
			// Each entry is filled from ServerDataManager's list, in that list's order.
			parentGO.GetComponent<ServerDataNode>().Refresh(m_ServerDataList[i]);
		}

		m_GridParent.GetComponent<UIGrid>().Reposition();
	}

	public void OnClose()
	{
		gameObject.SetActive(false);
	}
}
