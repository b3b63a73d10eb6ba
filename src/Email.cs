using System.Collections.Generic;

/// <summary>
/// One mail of the mailbox (GameBean.player_emailList). SendTime is a millisecond timestamp
/// string, shown through MyTools.StampToDateTime.
/// </summary>
public class Email
{
    public int ID;
    public string Title = string.Empty;
    public string Description = string.Empty;
    public string Sender = string.Empty;
    public string SendTime = "0";
    /// <summary>
    /// Attachments; an empty list makes a plain "I know" mail.
    /// </summary>
    public List<EmailFujian> FujieList = new List<EmailFujian>();
}
