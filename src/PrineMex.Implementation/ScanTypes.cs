/// <summary>
/// The kinds of AD scan target (the scantype column of the ADSI schedule's targets): "1" is a list
/// of Windows computers, any other value an AD path.
/// </summary>
internal enum ScanTypes
{
    ADSIPath = 0,
    Computer = 1
}
