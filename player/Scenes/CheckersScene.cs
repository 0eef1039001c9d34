// The checkers scene (to be built).
public static class CheckersScene
{
	public static void Build() { }
}
