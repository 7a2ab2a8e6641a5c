namespace TorchItemDef
{
	// the classes an item is made for; the numbers are TorchRaceContext.eRaceID's
	public enum CharClass
	{
		/// <summary>
		/// Casting a CharClass to eRaceID gives the race with the same number.
		/// </summary>
		Archer = (int)TorchRaceContext.eRaceID.e_Archer,
		Berserker = (int)TorchRaceContext.eRaceID.e_Berserker,
		Sorceress = (int)TorchRaceContext.eRaceID.e_Sorceress,
		Assassin = (int)TorchRaceContext.eRaceID.e_Assassin,
	}
}
