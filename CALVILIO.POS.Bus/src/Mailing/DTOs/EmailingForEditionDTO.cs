using CALVILIO.Common;
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.Mailing.DTOs;

/// <summary>
/// Editable view of a sending account, including its credentials; all strings start empty.
/// </summary>
public class EmailAccountForEditionDTO : IWithIdentity
{
    public EmailAccountForEditionDTO()
    {
        Id = 0;
        Name = "";
        Address = "";
        Smtp = "";
        // 0 is only the unset default; no port range is enforced here.
        Port = 0;
        User = "";
        Password = "";
        EnableSsl = false;
    }
    
    /// <summary>
    /// Gets or sets the value of Id.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the value of Name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the value of Address.
    /// </summary>
    public string Address { get; set; }

    /// <summary>
    /// Gets or sets the value of Smtp.
    /// </summary>
    public string Smtp { get; set; }

    /// <summary>
    /// Gets or sets the value of Port.
    /// </summary>
    public int Port { get; set; }

    /// <summary>
    /// Gets or sets the value of User.
    /// </summary>
    public string User { get; set; }

    /// <summary>
    /// Gets or sets the value of Password.
    /// </summary>
    public string Password { get; set; }
    
    /// <summary>
    /// Gets or sets the value of EnableSsl.
    /// </summary>
    public bool EnableSsl { get; set; }
    
}

/// <summary>
/// Editable view of one emailing, with its account and the list ExistingEmailAccounts.
/// </summary>
public class EmailingForEditionDTO : IWithIdentity
{
    public EmailingForEditionDTO()
    {
        Id = 0;
        Subject = "";
        Content = "";
        // Both images start as empty byte arrays, not null.
        HeaderImage = [];
        FooterImage = [];
        // A separate instance from anything in ExistingEmailAccounts, which itself starts empty.
        EmailAccount = new EmailAccountInListDTO();
        ExistingEmailAccounts = [];
    }

    /// <summary>
    /// Gets or sets the value of Id.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the value of Subject.
    /// </summary>
    public string Subject { get; set; }

    /// <summary>
    /// Gets or sets the value of Content.
    /// </summary>
    public string Content { get; set; }

    /// <summary>
    /// Gets or sets the value of HeaderImage.
    /// </summary>
    public byte[] HeaderImage { get; set; }

    /// <summary>
    /// Gets or sets the value of FooterImage.
    /// </summary>
    public byte[] FooterImage { get; set; }

    /// <summary>
    /// Gets or sets the value of EmailAccount.
    /// </summary>
    public EmailAccountInListDTO EmailAccount { get; set; }

    /// <summary>
    /// Gets or sets the value of ExistingEmailAccounts.
    /// </summary>
    public EmailAccountInListDTO[] ExistingEmailAccounts { get; set; }
}
