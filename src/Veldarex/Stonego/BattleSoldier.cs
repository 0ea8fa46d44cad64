/*
 * Declares a battle soldier that holds base, bonus and extra attribute sets, a model and a 2D
 * position, plus the struct of float stats those sets use. Its Update method has an empty body,
 * and none of the fields are read in the code here.
 */
using UnityEngine;
using Robot.Com;
using Utility;
using Veldarex.Stonego.Data;
using LuaInterface;

namespace Veldarex.Stonego
{
    //战斗小兵， 战斗编队的时候根据编队数据会加载到BattleSoldierController上
    public class BattleSoldier
    {
        //基础属性
        SoldierAttribute _attrBase;
        //加成属性
        SoldierAttribute _attrBouns;
        //额外属性非加成属性
        SoldierAttribute _attrAdd;

        SoldierModel _model;

        Vector2 position;

        public void Update()
        {
        }
        
    }

    //灌在战斗士兵身上的属性
    public struct SoldierAttribute
    {
        public float Atk { get; set; }       
        public float HP { get; set; }
        public float AtkSpeed { get; set; }
        public float MoveSpeed { get; set; }
        public float AtkRange { get; set; }
        public float AtkDistance { get; set; }
        public float Crit { get; set; }
        public float CritHurt { get; set; }
        public float Dodge { get; set; }
        public float Food { get; set; }
        public float CD { get; set; }
    }
}
