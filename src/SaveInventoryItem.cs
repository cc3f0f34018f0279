/*
 * One inventory entry, an item id with its count, saved as XML attributes; XmlSerializer uses the
 * empty constructor on load.
 */
using System.Xml.Serialization;
using System.Xml;

public class SaveInventoryItem
{
    [XmlAttribute("itemId")]
    public int itemId;
    [XmlAttribute("total")]
    public int total;

    public SaveInventoryItem(int itemId,int total)
    {
        this.itemId = itemId;
        this.total = total;
    }

    public SaveInventoryItem()
    {
        
    }
}
