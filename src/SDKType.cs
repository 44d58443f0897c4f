/// <summary>
/// The store that the game is built for; the first one is the plain store and gets the base SDKInstance.
/// </summary>
public enum SDKType
{
	Aldenia,
	Qihoo,
	Baidu,
	WanDouJia
}
