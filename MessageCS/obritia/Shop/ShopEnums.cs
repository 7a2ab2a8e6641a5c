/*
 * Language codes in two overlapping name sets; en and En both equal 2.
 */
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
		Kr = 0,
		Cn = 1,
		En = 2,
		Tr = 3,
		Thai = 4,
		Jp = 5,
	}
}
