// Lowercase names double as the cost icon sprite names (DCCostControl).
public enum DCCostType
{
    bucks,
    coin,
    free,
    notAvailable,
}
