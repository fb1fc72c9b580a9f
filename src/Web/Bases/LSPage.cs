public class LSPage : LS.NoViewStatePage
{
}
