namespace WelneRel.Core
{
    /// <summary>
    /// The kind of a gear item, as the closet's filter buttons name it; a gear item's
    /// EquipmentType child holds the number.
    /// </summary>
    public enum EquipmentType
    {
        Tops = 1,
        Outerwear = 2,
        Bottoms = 3,
        Shoes = 4,
        Accessory = 5,
    }
}
