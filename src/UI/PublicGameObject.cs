using UnityEngine;

/// <summary>
/// The shared UI root that dialogs are put under, and the UI camera.
/// </summary>
public class PublicGameObject : MonoBehaviour
{
    public static PublicGameObject instance;
    public static GameObject publicGameObj;
    public static Transform UICameraObj;

    // The background texture hidden while a full-screen view covers it.
    public GameObject textureObj;

    void Awake()
    {
        instance = this;
        publicGameObj = gameObject;
        if (UICamera.mainCamera != null)
        {
            UICameraObj = UICamera.mainCamera.transform;
        }
    }

    public void ChangeTextureState(bool isOff)
    {
        if (textureObj != null)
        {
            textureObj.SetActive(!isOff);
        }
    }
}
