/*
 * Holds one static string, mAiHuSid, which starts out empty.
 */
using UnityEngine;

public class aiHuSdkHelp : MonoBehaviour {

    public static string mAiHuSid = string.Empty;
}
