/*
 * Stores one camp as an XML element inside a save: its fire level and fire-state flags as
 * attributes, plus lists of dropped items, grid points and objects. SaveContainer uses the name as
 * the key to find or replace a camp.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

public class SaveCamp
{
    [XmlAttribute("name")]
    public string name;
    [XmlAttribute("fire")]
    public float fire;
    [XmlAttribute("onFire")]
    public bool onFire;
    [XmlAttribute("onEmbers")]
    public bool onEmbers;

    [XmlArray("DroppedItems")]
    [XmlArrayItem("Item")]
    public List<SaveDroppedItem> droppedItems = new List<SaveDroppedItem>();

    [XmlArray("Grid")]
    [XmlArrayItem("GridItem")]
    public List<SaveGridItem> gridItems = new List<SaveGridItem>();

    [XmlArray("Objects")]
    [XmlArrayItem("Object")]
    public List<SaveObject> objects = new List<SaveObject>();
}
