namespace WelnoRo.Capture.Automation;

/// <summary>Chooses an app's identity: an installed model id, the window's before the process's;
/// else the executable; else the first model id; else "". Lower-case.</summary>
internal static class IdentityLadder
{
    internal static LadderChoice Choose(string windowModelId, string processModelId, string executable, IEnumerable<string> known)
    {
        string[] modelIds = [windowModelId, processModelId];
        var rank = Array.FindIndex(modelIds,
            modelId => modelId.Length > 0 && known.Contains(modelId, StringComparer.OrdinalIgnoreCase));
        // Every model id ranked above the choice is one the installed list does not hold.
        var passedOver = modelIds[..(rank < 0 ? modelIds.Length : rank)]
            .Where(modelId => modelId.Length > 0)
            .Select(modelId => modelId.ToLowerInvariant())
            .ToArray();
        var identity = rank >= 0 ? modelIds[rank]
            : executable.Length > 0 ? executable
            : passedOver.FirstOrDefault() ?? string.Empty;
        return new LadderChoice(identity.ToLowerInvariant(), passedOver);
    }
}
