using System;

/// <summary>
/// The dashboard's second rev-counter needle.
/// </summary>
[Serializable]
public class callguitexture2 : callguitextre
{
}
