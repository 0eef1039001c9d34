namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Conflict resolver. A class is passed to these methods that will allow the client
    /// to resolve the conflict.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Resolves the conflict by choosing the metadata that should be committed.
        /// This method should always be called at the end of a conflict handler.
        /// </summary>
        /// <param name="chosenMetadata">The metadata to actually commit.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
