/*
 * Platform codes in two overlapping name sets; Twitter and e_android both equal 0, Invalid equals
 * -1.
 */
using System;

namespace obritia.Login
{
	/// <summary>
	/// Platform에 대한 Enum
	/// </summary>
	public enum Platform
	{
		e_unknown = -1,
		e_android = 0,
		e_ios = 1,
		e_unity = 2,
		e_skt = 3,
		e_360 = 4,
		Invalid = -1,
		Twitter = 0,
		Google = 1,
		Apple = 2,
		Facebook = 3,
		Device = 4,
		NONE = -1,
	}
}
