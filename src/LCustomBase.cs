/*
 * Looks up per-language layout entries for a prefab name and applies them to the named children of
 * this object: label font size, sprite width or local y position. Start skips everything when the
 * configured language is Chinese, otherwise fills in the lookup key and calls Init, which fetches
 * the entry list and hands it to LanguageStructChange.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Applies per-language layout overrides to named children; skipped for Chinese.
/// </summary>
public class LCustomBase : MonoBehaviour
{
    public string prefab;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        if (ConfigManager.language == ConfigManager.LanguageType.Chinese)
            return;
        
        // An empty prefab field falls back to this GameObject's name as the lookup key.
        if (string.IsNullOrEmpty(prefab))
            prefab = gameObject.name;
        Init();
    }
    public void Init()
    {
        List<LangageStructDB> _lcList = ManagerHelper.GetDBDataManager().GetLanguageStructList(prefab);

        // A null list means nothing is configured for this key, so the layout stays as authored.
        if (_lcList != null)
            LanguageStructChange(_lcList);
    }

    /// <summary>
    /// Languages the struct change.
    /// </summary>
    /// <param name="lang">Lang.</param>
    void LanguageStructChange(List<LangageStructDB> lang)
    {
        for (int i = 0; i < lang.Count; i++)
        {
            Transform trans = transform.FindChild(lang[i].Name);
            if (trans == null)
                continue;

            UILabel _lb = trans.GetComponent<UILabel>();
            UISprite _sp = trans.GetComponent<UISprite>();

            // Type 2 entries still need a label or sprite on the child, because this check runs
            // before the type is read.
            if (_lb == null && _sp == null)
                continue;

            // Type codes: 0 sets a label's font size, 1 a sprite's width, 2 the local y position,
            // for example Value 40 moves (x, 10, z) to (x, 40, z); other types are ignored.
            if (lang[i].Type == 0 && _lb != null)
            {
                _lb.fontSize = lang[i].Value;
            }
            if (lang[i].Type == 1 && _sp != null)
            {
                _sp.width = lang[i].Value;
            }
            if (lang[i].Type == 2)
            {
                Vector3 pos = trans.transform.localPosition;
                trans.transform.localPosition = new Vector3(pos.x, lang[i].Value, pos.z);
            }
        }
    }
}
