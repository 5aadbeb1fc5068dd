// Stand-in for the Unity player: the host that starts the game (filled in by the start issue).
public static class Program
{
    public static int Main(string[] args) { return 0; }
}
