public class helpdesk_Default : LS.NoViewStatePage
{
}
