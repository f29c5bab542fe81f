/*
 * Multiplayer participant type that passes display name, player id and avatar URL straight to
 * PlayGamesUserProfile, and adds nothing of its own.
 */
using GooglePlayGames;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Internal, so only code in the same assembly can create players.
        /// </summary>
        internal Player(string displayName, string playerId, string avatarUrl)
            : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
