public class calendar_calendar : LS.NoViewStatePage
{
}
