// The solitaire scene (to be built).
public static class SolitaireScene
{
	public static void Build(bool oldSystem) { }
}
