namespace WelnoRo.Capture.Automation;

/// <summary>The identity the ladder chose, and the model ids it passed over as not installed.</summary>
internal sealed record LadderChoice(string Identity, IReadOnlyList<string> PassedOver);
