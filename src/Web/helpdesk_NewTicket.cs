public class helpdesk_NewTicket : LS.NoViewStatePage
{
}
