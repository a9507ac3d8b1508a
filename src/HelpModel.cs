/// <summary>
/// Lazily created single HelpModel holding the current ticket data; isTicketOpen treats it as open
/// when data exists and its status is not 3.
/// </summary>
public class HelpModel {
       
    private static HelpModel _instance;

    public TicketData ticketData { get; set; }

    public bool isTicketOpen() {
        if (ticketData != null && ticketData.status != 3) 
            return true;
        return false;
    }

    public static HelpModel GetInstance() {
        if(_instance != null) {
            return _instance;
        }

        _instance = new HelpModel();

        return _instance;
    }
}
