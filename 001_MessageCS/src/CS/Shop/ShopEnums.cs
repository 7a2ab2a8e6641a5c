namespace obritia.Shop
{
	public enum Lang
	{
		none = 0,
		ko = 1,
		en = 2,
		jp = 3,
		cs = 4,
		ct = 5,
	}
}
