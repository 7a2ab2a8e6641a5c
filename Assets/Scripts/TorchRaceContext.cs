// the race (character class) of a character
public class TorchRaceContext
{
	// the character classes, by the number the save data and the messages carry (classType);
	// TorchItemDef.CharClass and Character.PlayerCharacter.ECHARTYPE are other names for these
	public enum eRaceID
	{
		/// <summary>
		/// 0, the default of an unset eRaceID, and a class with no skills.
		/// </summary>
		e_None = 0,
		e_Archer = 1,
		e_Berserker = 2,
		e_Sorceress = 3,
		e_Assassin = 4,
	}
}
