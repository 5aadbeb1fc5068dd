// Stand-in for the game's servers (filled in by the start issue).
namespace GameServer
{
    public static class GameServerMain
    {
        public static int Main(string[] args) { return 0; }
    }
}
