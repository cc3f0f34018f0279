using System.Xml.Serialization;

/// <summary>
/// One saved camp object: its id, its state (as FireweedController.getState gives) and position.
/// </summary>
public class SaveObject
{
    [XmlAttribute("objectId")]
    public int objectId;
    [XmlAttribute("state")]
    public int state;
    [XmlAttribute("x")]
    public float x;
    [XmlAttribute("y")]
    public float y;
    [XmlAttribute("z")]
    public float z;

    public SaveObject(int objectId, int state, float x, float y, float z)
    {
        this.objectId = objectId;
        this.state = state;
        this.x = x;
        this.y = y;
        this.z = z;
    }

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor to load this type.
    /// </summary>
    public SaveObject()
    {
    }
}
