using System.Collections.Generic;
using UnityEngine;

public static class PublicTools
{
    /// <summary>
    /// A copy of prefab under parent, at position, at scale one.
    /// </summary>
    public static GameObject NewGameObject(GameObject prefab, Vector3 position, GameObject parent)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.localPosition = position;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// Shows star stars: the list grows with copies of starSprite, laid out in a row under
    /// starParent, and the stars past the count are hidden.
    /// </summary>
    public static void SetSoldierStar(List<GameObject> starList, GameObject starParent, UISprite starSprite, int star)
    {
        for (int i = starList.Count; i < star; i++)
        {
            starList.Add(NewGameObject(starSprite.gameObject, new Vector3(i * starSprite.width, 0, 0), starParent));
        }
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].SetActive(i < star);
        }
    }

    /// <summary>
    /// Sprite name of a soldier's head.
    /// </summary>
    public static string GetSoldierHeadAllName(string skl, int grade)
    {
        return skl + "_" + grade;
    }

    /// <summary>
    /// Scales the sprite down, keeping its shape, to fit within the box.
    /// </summary>
    public static void UISpriteAdapt(UISprite sprite, float constraintWidth, float constraintHeight)
    {
        if (sprite.width <= 0 || sprite.height <= 0)
        {
            return;
        }
        float scale = System.Math.Min(1f, System.Math.Min(constraintWidth / sprite.width, constraintHeight / sprite.height));
        sprite.SetDimensions((int)(sprite.width * scale), (int)(sprite.height * scale));
    }

    /// <summary>
    /// Adds a received item to the player: diamonds (type 2) and gold (type 3) are counted here.
    /// </summary>
    public static void AddCommonItem(CommonItem item)
    {
        PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        if (item.Type == 2)
        {
            info.Diamond += item.Num;
        }
        else if (item.Type == 3)
        {
            info.Gold += item.Num;
        }
    }

    /// <summary>
    /// Whether the game system id is open to the player: from the level SystemOpen gives (no row: always).
    /// A closed one tells the player that level in a box.
    /// </summary>
    public static bool IsSystemOpenWithBox(int id)
    {
        SystemOpenDB row = SQLiteDataManager.GetInstance().Row<SystemOpenDB>("SystemOpen", id);
        if (row == null || ManagerHelper.GetGameDataManager().GetPlayerInfo().Level >= row.Level)
        {
            return true;
        }
        UIMessageBox.ShowInfoBox(Localization.Format("systemOpenLevel", row.Level));
        return false;
    }

    public static void ClearAllChild(GameObject root)
    {
        for (int i = root.transform.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(root.transform.GetChild(i).gameObject);
        }
    }
}
