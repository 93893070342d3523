// Stand-in for PlayMaker (HutongGames.PlayMaker): the editor attributes that the game's actions carry (inspector hints only).
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// These enums have one value each here, while PlayMaker's real enums have many.
    /// </summary>
    public enum ActionCategory { ScriptControl }
    public enum UIHint { Variable }

    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category) { }
        public ActionCategoryAttribute(ActionCategory category) { }
    }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
    public class RequiredFieldAttribute : Attribute { }
    public class UIHintAttribute : Attribute { public UIHintAttribute(UIHint hint) { } }
    public class CompoundArrayAttribute : Attribute { public CompoundArrayAttribute(string name, string firstArrayName, string secondArrayName) { } }
}
