// Stand-in for the third-party inspector attribute [Foldout]: it only groups fields in Unity's inspector.
using System;

public class FoldoutAttribute : Attribute
{
    public FoldoutAttribute(string name, bool foldEverything = false)
    {
    }
}
