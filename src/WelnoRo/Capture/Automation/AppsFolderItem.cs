namespace WelnoRo.Capture.Automation;

/// <summary>One entry of the Apps folder: its name, app id, link target and drawn icon.</summary>
internal sealed record AppsFolderItem(string Name, string AppId, string? LinkTarget, byte[]? Icon);
