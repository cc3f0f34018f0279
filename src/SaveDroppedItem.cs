/*
 * Records a stack of one item lying in the world: item id, count, and a position stored as three
 * float attributes, which getPosition turns back into a Vector3.
 */
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

public class SaveDroppedItem
{
    [XmlAttribute("itemId")]
    public int itemId;
    [XmlAttribute("total")]
    public int total;
    [XmlAttribute("x")]
    public float x;
    [XmlAttribute("y")]
    public float y;
    [XmlAttribute("z")]
    public float z;

    public SaveDroppedItem(int itemId,int total,float x,float y,float z)
    {
        this.itemId = itemId;
        this.total = total;
        this.x = x;
        this.y = y;
        this.z = z;
    }

    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create instances when loading.
    /// </summary>
    public SaveDroppedItem()
    {
        
    }

    public Vector3 getPosition()
    {
        return new Vector3(x, y, z);
    }
}
