/*
 * Static pass-through methods that Lua calls to send server requests; none of them keeps state.
 * The two SendRequest overloads hand a route and JSON text to the NetworkManager looked up through
 * ManagerHelper. The rest forward to request classes under NetManager or to EquipmentDataReq,
 * passing the caller's arguments straight on and sometimes adding fixed ones. No arguments are
 * checked here, so range and null rules are whatever the target request methods enforce.
 */
using LuaFramework.Manager;
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
    public static class LuaNetworkHelper
    {
        /// <summary>
        /// Sends the route with an empty string as its payload, for routes that take no body.
        /// </summary>
        public static void SendRequest(string route)
        {
            ManagerHelper.GetNetManager().SendMessage(route, string.Empty);
        }

        /// <summary>
        /// The caller builds jsonData; it goes to the NetworkManager unchanged.
        /// </summary>
        public static void SendRequest(string route, string jsonData)
        {
            ManagerHelper.GetNetManager().SendMessage(route, jsonData);
        }

        /// <summary>
        /// Only the level id comes from Lua; the other two arguments are fixed as a new empty list
        /// and -1.
        /// </summary>
        public static void SendRequestEntryGoldFight(int levelId)
        {
            NetManager.BattleDataReq.SendRequestNormalFight(levelId, new List<int>(), -1);
        }

        public static void SendRequestAncientFight()
        {
            NetManager.PVPDataReq.SendRequestAncientFight();
        }

        /// <summary>
        /// Both version requests go through VersionReq; the one below is the variant that also
        /// carries the scene.
        /// </summary>
        public static void SendRequestGetDataVersion()
        {
            NetManager.VersionReq.SendRequestVersion();
        }

        public static void SendRequestVersionWithScene()
        {
            NetManager.VersionReq.SendRequestVersionWithScene();
        }

        public static void SendRequestGetMailData()
        {
            NetManager.MailDataReq.SendRequestGetMailData();
        }

        public static void SendRequestReceiveMail(int mailId)
        {
            NetManager.MailDataReq.SendRequestReceiveMail(mailId);
        }

        public static void SendRequestReceiveAllMail()
        {
            NetManager.MailDataReq.SendRequestReceiveAllMail();
        }

        public static void SendRequestGetRoulette()
        {
            NetManager.RouletteDataReq.SendRequestGetRoulette();
        }

        public static void SendRequestTurnOneRoulette()
        {
            NetManager.RouletteDataReq.SendRequestTurnOneRoulette();
        }

        /// <summary>
        /// The second argument is always 0 here, so Lua cannot choose it.
        /// </summary>
        public static void SendRequestLottery(int id)
        {
            NetManager.LotteryDataReq.SendRequestLottery(id, 0);
        }

        public static void SendRequestSellSoldier(int soldierId)
        {
            NetManager.SoldierDataReq.SendRequestSellSoldier(soldierId);
        }

        public static void SendRequestSellItem(int equipmentId, int num)
        {
            NetManager.ItemDataReq.SendRequestSellItem(equipmentId, num);
        }

        /// <summary>
        /// The equipment calls go to EquipmentDataReq directly rather than through NetManager like
        /// the others.
        /// </summary>
        public static void SendRequestPutOnEquipment(int soldierId, int equipmentId)
        {
            EquipmentDataReq.SendRequestPutOnEquipment(soldierId, equipmentId);
        }

        public static void SendRequestPutOffEquipment(int soldierId, int equipmentId)
        {
            EquipmentDataReq.SendRequestPutOffEquipment(soldierId, equipmentId);
        }

        public static void SendRequestUpgradeEquipment(int equipmentId)
        {
            EquipmentDataReq.SendRequestUpgradeEquipment(equipmentId);
        }

        public static void SendRequestTransferEquipment(int equipmentId, int equipmentTargetId)
        {
            EquipmentDataReq.SendRequestTransferEquipment(equipmentId, equipmentTargetId);
        }

        public static void SendRequestPvpShop(int refresh)
        {
            NetManager.PVPDataReq.SendRequestPvpShop(refresh);
        }

        public static void SendRequestPvpBuy(int goodid)
        {
            NetManager.PVPDataReq.SendRequestPvpBuy(goodid);
        }

        public static void SendRequestCardShop(int refresh, int type)
        {
        }

        /// <summary>
        /// Normal and review card purchases go to two separate CardShopDataReq methods with the
        /// same goods id argument.
        /// </summary>
        public static void SendRequestCardBuy(int goodid)
        {
            NetManager.CardShopDataReq.SendRequestCardBuy(goodid);
        }
        public static void SendRequestReviewCardBuy(int goodid)
        {
            NetManager.CardShopDataReq.SendRequestReviewCardBuy(goodid);
        }

        /// <summary>
        /// The two team arrays are forwarded as given; their lengths and contents are not checked
        /// here.
        /// </summary>
        public static void SendRequestSaveFormation(int mainTeam, int[] teamA, int[] teamB)
        {
            NetManager.TeamDataReq.SendRequestSaveFormation(mainTeam, teamA, teamB);
        }

        public static void SendRequestPlayerNameData(string str)
        {
            NetManager.PlayerDataReq.SendRequestPlayerNameData(str);
        }

        public static void SendRequestUpdateLockState(int soldierId)
        {
            NetManager.SoldierDataReq.SendRequestUpdateLockState(soldierId);
        }

        /// <summary>
        /// This forwards to SendRequestCardShop with a single value; it is the card-shop request
        /// path that reaches the network layer.
        /// </summary>
        public static void SendCardShopData(int value)
        {
            NetManager.CardShopDataReq.SendRequestCardShop(value);
        }
        public static void SendRequestReviewCardShop(int value)
        {
            NetManager.CardShopDataReq.SendRequestReviewCardShop(value);
        }
        public static void SendRequestGetFriendInfoData()
        {
            NetManager.CommonDataReq.SendRequestGetFriendInfoData();
        }

    }
}
