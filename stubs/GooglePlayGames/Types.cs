// Stand-in for the Play Games plug-in: the types that src/GooglePlayGames and src/Com name but
// don't hold, declared and nothing more (there is no Play Games service here).
namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
	public class Status { }
}

namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch { }
	public class Invitation { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface ISavedGameMetadata { }
}
