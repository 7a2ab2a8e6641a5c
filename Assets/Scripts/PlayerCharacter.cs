namespace Character
{
	public class PlayerCharacter
	{
		// the character classes under their other names (TorchRaceContext.eRaceID holds the numbers)
		public enum ECHARTYPE
		{
			/// <summary>
			/// each name keeps its race id's number, so a value converts either way with a plain
			/// cast.
			/// </summary>
			WARRIOR = (int)TorchRaceContext.eRaceID.e_Berserker,
			WITCH = (int)TorchRaceContext.eRaceID.e_Sorceress,
			SPEEDSTER = (int)TorchRaceContext.eRaceID.e_Archer,
			SLAYER = (int)TorchRaceContext.eRaceID.e_Assassin,
		}
	}
}
