/// <summary>
/// Fixed data of the heroes in the menus.
/// </summary>
public class UIconfig
{
	public static int RoleMax = 3;

	public static string[] actionName = { "idle", "special" };

	public static string[] HeroUpdate_name = { "剑士", "法师", "射手" };

	public static int[] heroStars = { 3, 4, 5 };
}
