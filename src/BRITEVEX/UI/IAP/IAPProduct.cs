namespace BRITEVEX.UI.IAP
{
    /// <summary>
    /// A store product and what it grants: gold, gems, boosters (added to CountBooster by index),
    /// no-ads, or an investment of that type.
    /// </summary>
    [System.Serializable]
    public class IAPProduct
    {
        public string id;
        public int gold;
        public int gem;
        public int[] booster;
        public int ads;
        public int investment;
    }
}
