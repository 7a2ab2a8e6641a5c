// The server stand-in's unlimited tower (a part of Server): each account's tower keys (a new account has
// StartTowerKeys; a key costs the gem the client names), the floors a character may start from (the first,
// and any up to the floor after its best; floors 31 and 61 by the elevator take a key more for each 30
// floors), a run's result (the floors cleared, times 1000) kept as its best in the tower ranking, and the
// ranking's rewards (1st, 2nd-10th, 11th-50th, then by percent of the ranked), each paid once; the menu's
// time left to the rewards counts to the next Monday.
using System;
using System.Collections.Generic;
using obritia.Game;

namespace GameServer
{
	public partial class Server
	{
		public const uint TowerFloorPoint = 1000;		// 순위표의 점수: 오른 층 x 1000
		public const uint ElevatorFloors = 30;			// 엘리베이터: 30층마다 열쇠 하나 더

		// the tower ranking's rewards: 1st, 2nd-10th, 11th-50th, the top 10, 30, 50, 70, 100%: item type and count
		private static readonly uint[,] TowerRankRewards = {
			{ GEM, 100 }, { GEM, 50 }, { GEM, 30 }, { GEM, 20 }, { BP, 300 }, { BP, 200 }, { BP, 100 }, { GOLD, 1000 } };

		private HashSet<string> _towerRuns = new HashSet<string>();		// 시작했고 결과를 아직 받지 않은 판 (usn:keyNo)

		// the character's best floor in the tower ranking
		private uint towerBestFloor(Session se, string charName, uint classType)
		{
			ulong point;
			scores(TowerRankTable, null).TryGetValue(rankName(se, charName, classType), out point);
			return (uint)(point / TowerFloorPoint);
		}

		// the keys a start takes: one, by the elevator one more for each 30 floors; 0: a floor it may not start from
		private uint towerStartKeys(Session se, TowerStartReq r)
		{
			if (r.startLevel < 1 || r.startLevel > towerBestFloor(se, r.charName, r.classType) + 1)
				return 0;
			return r.useElevator ? 1 + (r.startLevel - 1) / ElevatorFloors : 1;
		}

		private string towerRun(Session se, uint keyNo)
		{
			return account(se).usn + ":" + keyNo;
		}

		private void towerRewards(TowerInfoAns ans)
		{
			uint[,] r = TowerRankRewards;
			ans.itemType1 = r[0, 0]; ans.stackCount1 = r[0, 1];
			ans.itemType2_10 = r[1, 0]; ans.stackCount2_10 = r[1, 1];
			ans.itemType11_50 = r[2, 0]; ans.stackCount11_50 = r[2, 1];
			ans.itemType10Per = r[3, 0]; ans.stackCount10Per = r[3, 1];
			ans.itemType30Per = r[4, 0]; ans.stackCount30Per = r[4, 1];
			ans.itemType50Per = r[5, 0]; ans.stackCount50Per = r[5, 1];
			ans.itemType70Per = r[6, 0]; ans.stackCount70Per = r[6, 1];
			ans.itemType100Per = r[7, 0]; ans.stackCount100Per = r[7, 1];
		}

		// the reward of my rank in the tower ranking: gem, BP (or gold) as money, anything else as an item
		private RankRangeAns.RankReward towerRankReward(Dictionary<string, ulong> table, string me)
		{
			RankInfo info = rankInfo(table, me);
			int row;
			if (info.rank <= 1)
				row = 0;
			else if (info.rank <= 10)
				row = 1;
			else if (info.rank <= 50)
				row = 2;
			else
			{
				uint percent = (uint)Math.Ceiling(100.0 * info.rank / table.Count);
				row = percent <= 10 ? 3 : percent <= 30 ? 4 : percent <= 50 ? 5 : percent <= 70 ? 6 : 7;
			}
			uint itemType = TowerRankRewards[row, 0], count = TowerRankRewards[row, 1];
			RankRangeAns.RankReward reward = new RankRangeAns.RankReward { lastRank = info.rank };
			if (itemType == GEM)
				reward.rewardGem = count;
			else if (itemType == BP)
				reward.rewardBp = count;
			else
			{
				reward.itemType = itemType;
				reward.stackCount = count;
			}
			return reward;
		}

		// the reward goes to the account here too, so that its gem (which pays for keys) stays the client's
		private void payTowerRankReward(Session se, string me)
		{
			RankRangeAns.RankReward reward = towerRankReward(scores(TowerRankTable, null), me);
			account(se).gem += reward.rewardGem;
			shop(se).bp += reward.rewardBp;
			if (reward.itemType == GOLD)
				shop(se).gold += reward.stackCount;
		}

		// the time left to the rewards: the seconds to the next Monday 0:00 (UTC)
		private static uint towerRestSeconds()
		{
			DateTime now = DateTime.UtcNow;
			int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
			DateTime next = now.Date.AddDays(days == 0 ? 7 : days);
			return (uint)(next - now).TotalSeconds;
		}
	}
}
