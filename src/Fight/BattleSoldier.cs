namespace Fight
{
    /// <summary>
    /// A soldier in battle, made from one of the player's soldiers; as a role its Id is the soldier's table id.
    /// </summary>
    public class BattleSoldier : Role
    {
        public SoldierBase BaseData;
        public float HP;
        public float Atk;
        public float MoveSpeed;
        public float Dodge;

        public static BattleSoldier Create(PlayerSoldier soldier)
        {
            BattleSoldier battleSoldier = new BattleSoldier();
            battleSoldier.Id = soldier.id;
            battleSoldier.BaseData = ManagerHelper.GetDBDataManager().GetSoldierBase(soldier.id);
            return battleSoldier;
        }
    }
}
