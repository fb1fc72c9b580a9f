/// <summary>
/// A chart type a time chart widget offers: its label, the value stored for it and the name of
/// its image (under img/, without ".gif").
/// </summary>
public class View
{
    public string label;
    public string value;
    public string image;

    public View(string label, string value, string image)
    {
        this.label = label;
        this.value = value;
        this.image = image;
    }
}
