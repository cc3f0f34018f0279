/*
 * A 2D point saved as x and y attributes; the empty constructor lets XmlSerializer build it on
 * load.
 */
using System.Xml.Serialization;
using System.Xml;

public class SaveGridItem {

    [XmlAttribute("x")]
    public float x;
    [XmlAttribute("y")]
    public float y;

    public SaveGridItem(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public SaveGridItem()
    {
    }


}
