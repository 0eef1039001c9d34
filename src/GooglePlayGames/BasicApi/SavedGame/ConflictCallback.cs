namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Delegate that will be called when there is a conflict when committing a snapshot.
    /// The conflict is said to be the delegate's responsibility to
    /// resolve, typically by making the necessary calls to resolver.ChooseMetadata.
    /// The "original" and "originalData" arguments represent the base revision that this conflict was
    /// generated for and the data of that base revision, respectively.
    /// The "unmerged" and "unmergedData" arguments represent the unmerged revision that conflicted
    /// with the base revision and the data of that unmerged revision, respectively.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver,
        ISavedGameMetadata original, byte[] originalData,
        ISavedGameMetadata unmerged, byte[] unmergedData);
}
