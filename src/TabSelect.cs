// Tier-slot state; the value is the DCTab index shown.
public enum TabSelect
{
    Select,
    Unlock,
    Lock,
}
