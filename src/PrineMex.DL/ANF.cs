/// <summary>
/// Stands for the decoder of the hidden strings of the AirWatch device map, whose data is not in
/// the tree: each member returns a marker made from its id and key, and decodes nothing.
/// </summary>
internal static class ANF
{
    internal static string STR960745(string key)
    {
        return "_960745." + key;
    }

    internal static string STR961413(string key)
    {
        return "_961413." + key;
    }

    internal static string STR961823(string key)
    {
        return "_961823." + key;
    }

    internal static string STR961828(string key)
    {
        return "_961828." + key;
    }

    internal static string STR961834(string key)
    {
        return "_961834." + key;
    }

    internal static string STR961847(string key)
    {
        return "_961847." + key;
    }

    internal static string STR961849(string key)
    {
        return "_961849." + key;
    }

    internal static string STR961861(string key)
    {
        return "_961861." + key;
    }

    internal static string STR961937(string key)
    {
        return "_961937." + key;
    }

    internal static string STR962182(string key)
    {
        return "_962182." + key;
    }

    internal static string STR962377(string key)
    {
        return "_962377." + key;
    }

    internal static string STR962383(string key)
    {
        return "_962383." + key;
    }

    internal static string STR962389(string key)
    {
        return "_962389." + key;
    }

    internal static string STR962455(string key)
    {
        return "_962455." + key;
    }

    internal static string STR962482(string key)
    {
        return "_962482." + key;
    }

    internal static string STR962497(string key)
    {
        return "_962497." + key;
    }

    internal static string STR962499(string key)
    {
        return "_962499." + key;
    }

    internal static string STR962501(string key)
    {
        return "_962501." + key;
    }

    internal static string STR962514(string key)
    {
        return "_962514." + key;
    }

    internal static string STR962529(string key)
    {
        return "_962529." + key;
    }

    internal static string STR962536(string key)
    {
        return "_962536." + key;
    }

    internal static string STR962543(string key)
    {
        return "_962543." + key;
    }

    internal static string STR962544(string key)
    {
        return "_962544." + key;
    }

    internal static string STR962557(string key)
    {
        return "_962557." + key;
    }

    internal static string STR962573(string key)
    {
        return "_962573." + key;
    }

    internal static string STR962576(string key)
    {
        return "_962576." + key;
    }

    internal static string STR962611(string key)
    {
        return "_962611." + key;
    }

    internal static string STR962843(string key)
    {
        return "_962843." + key;
    }

    internal static string STR962858(string key)
    {
        return "_962858." + key;
    }

    internal static string STR962920(string key)
    {
        return "_962920." + key;
    }

    internal static string STR962927(string key)
    {
        return "_962927." + key;
    }

    internal static string STR962934(string key)
    {
        return "_962934." + key;
    }

    internal static string STR963013(string key)
    {
        return "_963013." + key;
    }

    internal static string STR963140(string key)
    {
        return "_963140." + key;
    }

    internal static string STR963177(string key)
    {
        return "_963177." + key;
    }

    internal static string STR963180(string key)
    {
        return "_963180." + key;
    }

    internal static string STR963374(string key)
    {
        return "_963374." + key;
    }

    internal static string STR963389(string key)
    {
        return "_963389." + key;
    }

    internal static string STR963392(string key)
    {
        return "_963392." + key;
    }

    internal static string STR963443(string key)
    {
        return "_963443." + key;
    }

    internal static string STR963456(string key)
    {
        return "_963456." + key;
    }

    internal static string STR963483(string key)
    {
        return "_963483." + key;
    }

    internal static string STR963486(string key)
    {
        return "_963486." + key;
    }

    internal static string STR963706(string key)
    {
        return "_963706." + key;
    }

    internal static string STR963806(string key)
    {
        return "_963806." + key;
    }

    internal static string STR968962(string key)
    {
        return "_968962." + key;
    }

    internal static string STR968987(string key)
    {
        return "_968987." + key;
    }

    internal static string STR968988(string key)
    {
        return "_968988." + key;
    }
}
