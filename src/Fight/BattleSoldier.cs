namespace Fight
{
    /// <summary>
    /// A soldier in battle, made from one of the player's soldiers.
    /// </summary>
    public class BattleSoldier
    {
        public SoldierBase BaseData;
        public float HP;
        public float Atk;
        public float MoveSpeed;
        public float Dodge;

        public static BattleSoldier Create(PlayerSoldier soldier)
        {
            BattleSoldier battleSoldier = new BattleSoldier();
            battleSoldier.BaseData = ManagerHelper.GetDBDataManager().GetSoldierBase(soldier.id);
            return battleSoldier;
        }
    }
}
