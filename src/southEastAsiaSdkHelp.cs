/*
 * Holds one static string, mSouthEastSid, which starts out empty.
 */
using UnityEngine;

public class southEastAsiaSdkHelp : MonoBehaviour {

    public static string mSouthEastSid = string.Empty;
}
