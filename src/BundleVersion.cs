/*
 * Parses dotted five-part version strings and compares three versions: the one built into the
 * package, the one saved in PlayerPrefs under "Version", and one supplied by the server.
 * BundleVersionChecker is a singleton that is created on first use. Its constructor parses the
 * built-in version and the saved one, and falls back to the built-in version when the saved string
 * doesn't parse. SetServerVersion has to run before anything reads the server value. The two Save
 * methods write the chosen string under "Version" and make it the current version.
 */
using UnityEngine;
using LuaFramework;

public class BundleVersion
{
    public static string version = "1.4.1.0.57";
}

public class BundleVersionData
{
    public string Version { get; set; }
    public int ReferenceId { get; set; }
    public int UpgradeId { get; set; }
    public int PatchId { get; set; }
    public int ReleaseId { get; set; }
    public int BuildId { get; set; }
    public static BundleVersionData Create(string version)
    {
        BundleVersionData data = new BundleVersionData();
        if (data != null && data.Init(version))
        {
            return data;
        }
        return null;
    }
    public bool Init(string versionText)
    {
        Version = versionText;
        // A string with fewer than five parts returns false, so Create returns null. For example,
        // "1.4.1.0.57" gives ReferenceId 1, UpgradeId 4, PatchId 1, ReleaseId 0 and BuildId 57.
        // Parts after the fifth are ignored, and a non-numeric part makes Convert.ToInt32 throw.
        string[] strArr = versionText.Split('.');
        if (strArr.Length >= 5)
        {
            ReferenceId = System.Convert.ToInt32(strArr[0]);
            UpgradeId = System.Convert.ToInt32(strArr[1]);
            PatchId = System.Convert.ToInt32(strArr[2]);
            ReleaseId = System.Convert.ToInt32(strArr[3]);
            BuildId = System.Convert.ToInt32(strArr[4]);
            return true;
        }
        return false;
    }
    public string GetCheckVersion()
    {
        return ReferenceId + "." + UpgradeId + "." + PatchId + "." + ReleaseId;
    }
}

public class BundleVersionChecker
{
    private BundleVersionData m_CurrentVersion;
    private BundleVersionData m_PackageVersion;
    private BundleVersionData m_ServerVersion;
    public BundleVersionChecker()
    {
        m_PackageVersion = BundleVersionData.Create(BundleVersion.version);
        // When no version was saved, GetString returns an empty string, which splits into one
        // part, so Create returns null and the package version is used instead.
        m_CurrentVersion = BundleVersionData.Create(PlayerPrefs.GetString("Version")) ?? m_PackageVersion;
    }
    private static BundleVersionChecker m_Instance = null;
    public static BundleVersionChecker GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new BundleVersionChecker();
        }
        return m_Instance;
    }
    public string CurrentVersion { get { return m_CurrentVersion.GetCheckVersion(); } }
    public string PackageVersion { get { return m_PackageVersion.GetCheckVersion(); } }
    public string ServerVersion { get { return m_ServerVersion.GetCheckVersion(); } }
    public void SetServerVersion(string version)
    {
        m_ServerVersion = BundleVersionData.Create(version);
    }
    public void SaveServerVersion()
    {
        Util.SetString("Version", m_ServerVersion.Version);
        m_CurrentVersion = m_ServerVersion;
    }
    public void SavePackageVersion()
    {
        Util.SetString("Version", m_PackageVersion.Version);
        m_CurrentVersion = m_PackageVersion;
    }
    public bool CheckFirstInstallation()
    {
        if (m_CurrentVersion == null) return true;
        // Only the first two fields count here. For example, a saved 1.3.x.x.x against package 1.4
        // returns true.
        if (m_CurrentVersion.ReferenceId < m_PackageVersion.ReferenceId ||
            m_CurrentVersion.UpgradeId < m_PackageVersion.UpgradeId)
        {
            return true;
        }
        return false;
    }
    public bool CheckUpdateReference()
    {
        // A difference in either of the first two fields, in either direction, means a reference
        // update is needed.
        if (m_CurrentVersion.ReferenceId != m_ServerVersion.ReferenceId || m_CurrentVersion.UpgradeId != m_ServerVersion.UpgradeId)
            return true;
        return false;
    }
}
