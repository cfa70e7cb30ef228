// Stand-in for the inspector attributes plug-in: marks on fields for the editor's inspector (Deprecated,
// Designer, Hide, Note, Show). They change nothing at run time.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class DeprecatedAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public class DesignerAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public class HideAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Field)]
public class NoteAttribute : Attribute
{
    public NoteAttribute(string text)
    {
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class ShowAttribute : Attribute
{
}
