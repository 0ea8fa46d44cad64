/*
 * Shows the current bundle version in a localized label when the node starts.
 */
using UnityEngine;

public class VersionNode : MonoBehaviour
{
	public UILabel	m_Version;

	// Use this for initialization
	void Start()
	{
		m_Version.text = Localization.Format("LoginPanel_LocalVersion/Number", BundleVersionChecker.GetInstance().CurrentVersion);
	}
}
