// Stands in for CashGuardAPI, the CashGuard cash machine's SDK (a device library that no package
// registry serves): the calls the device bridge makes, each returning the machine's result code
// (0 ok, 5 closed, 8 payout rest, 9 port error) and writing its text into the
// StringBuilder. No machine is plugged in unless a caller attaches one (a test, with the cash it
// gives it); that machine then keeps its cash in cents: what is put in while pay-in is enabled
// stays "introduced" until it is deposited, given back as change or handed back (regret), and
// payouts come out of the deposited cash.

using System.Collections.Generic;
using System.Text;

public static class CashGuardAPI
{
    private const short OK = 0;
    private const short CLOSED = 5;
    private const short PAYOUT_REST = 8;
    private const short PORT_ERROR = 9;

    public delegate void CgStatusCallDelegate(int amount, short status, short mode);

    public delegate void CgErrorCallDelegate(int errorCode, string errorText, string extInfo);

    public delegate void CgLevelWarningCallDelegate(short warningType, int denomination, short numberOf, string typeString, string denominationString, string warningMessage, string extInfo);

    public delegate void CgCashSessionCallDelegate(short infoType, int amount, string extInfo);

    private static readonly object sync = new object();
    private static readonly Dictionary<string, Machine> plugged = new Dictionary<string, Machine>();
    private static Machine current;
    private static CgStatusCallDelegate onStatus;

    private class Machine
    {
        public int Cash;
        public int Introduced;
        public bool PayinEnabled;
        public bool LoggedIn;
    }

    /// <summary>Plugs a machine holding the given cash (in cents) into a port.</summary>
    public static void Attach(string port, int cashInCents)
    {
        lock (sync)
        {
            plugged[port] = new Machine { Cash = cashInCents };
        }
    }

    /// <summary>Unplugs the machine at a port.</summary>
    public static void Detach(string port)
    {
        lock (sync)
        {
            if (plugged.TryGetValue(port, out var machine) && machine == current)
            {
                current = null;
            }
            plugged.Remove(port);
        }
    }

    /// <summary>
    /// A customer puts cash (in cents) into the machine. It takes it only while pay-in is enabled,
    /// and then reports the amount introduced so far through the status event.
    /// </summary>
    public static bool Insert(int cents)
    {
        int introduced;
        CgStatusCallDelegate callback;
        lock (sync)
        {
            if (current == null || !current.PayinEnabled)
            {
                return false;
            }
            current.Introduced += cents;
            introduced = current.Introduced;
            callback = onStatus;
        }
        callback?.Invoke(introduced, 0, 0);
        return true;
    }

    /// <summary>The deposited cash (in cents) of the machine at a port.</summary>
    public static int CashAt(string port)
    {
        lock (sync)
        {
            return plugged.TryGetValue(port, out var machine) ? machine.Cash : 0;
        }
    }

    public static short registerEvents3CG(CgStatusCallDelegate status, CgErrorCallDelegate error, CgLevelWarningCallDelegate levelWarning, CgCashSessionCallDelegate cashSession, StringBuilder message)
    {
        lock (sync)
        {
            onStatus = status;
            return Answer(message, OK, "OK");
        }
    }

    public static short initCG(string portSettings, string initSettings, StringBuilder message)
    {
        lock (sync)
        {
            var port = ReadPortName(portSettings);
            if (port == null || !plugged.TryGetValue(port, out var machine))
            {
                return Answer(message, PORT_ERROR, "Port error: no machine at " + portSettings);
            }
            current = machine;
            return Answer(message, OK, "OK");
        }
    }

    public static short exitCG(StringBuilder message)
    {
        lock (sync)
        {
            if (current == null)
            {
                return Answer(message, CLOSED, "Closed");
            }
            current.PayinEnabled = false;
            current = null;
            return Answer(message, OK, "OK");
        }
    }

    public static short loginStrCG(string cashRegId, string cashierId, StringBuilder message)
    {
        return WithMachine(message, m => m.LoggedIn = true);
    }

    public static short logoutCG(StringBuilder message)
    {
        return WithMachine(message, m => m.LoggedIn = false);
    }

    public static short enablePayinCG(StringBuilder message)
    {
        return WithMachine(message, m => m.PayinEnabled = true);
    }

    public static short disablePayinCG(StringBuilder message)
    {
        return WithMachine(message, m => m.PayinEnabled = false);
    }

    /// <summary>Keeps the cash introduced in this transaction.</summary>
    public static short depositCG(string transactionId, StringBuilder message)
    {
        return WithMachine(message, m =>
        {
            m.Cash += m.Introduced;
            m.Introduced = 0;
        });
    }

    /// <summary>Gives the cash introduced back as change of the same amount.</summary>
    public static short changeCG(StringBuilder message)
    {
        return WithMachine(message, m => m.Introduced = 0);
    }

    /// <summary>Hands back the cash introduced in this transaction.</summary>
    public static short regretCG(int regretType, StringBuilder message)
    {
        return WithMachine(message, m => m.Introduced = 0);
    }

    public static short resetCG(StringBuilder message)
    {
        return WithMachine(message, m => { });
    }

    /// <summary>Says how much of the amount asked for the machine could not pay out.</summary>
    public static short askPayout2CG(int amountAskPay, out int amountRest, StringBuilder message)
    {
        lock (sync)
        {
            amountRest = 0;
            if (current == null)
            {
                return Answer(message, CLOSED, "Closed");
            }
            amountRest = amountAskPay > current.Cash ? amountAskPay - current.Cash : 0;
            return amountRest > 0 ? Answer(message, PAYOUT_REST, "Payout rest") : Answer(message, OK, "OK");
        }
    }

    /// <summary>Pays the amount out, or nothing when the machine cannot pay all of it.</summary>
    public static short dispenseCG(int amountDispense, string transactionId, out int amountRest, StringBuilder message)
    {
        lock (sync)
        {
            amountRest = 0;
            if (current == null)
            {
                return Answer(message, CLOSED, "Closed");
            }
            if (amountDispense > current.Cash)
            {
                amountRest = amountDispense - current.Cash;
                return Answer(message, PAYOUT_REST, "Payout rest");
            }
            current.Cash -= amountDispense;
            return Answer(message, OK, "OK");
        }
    }

    private static short WithMachine(StringBuilder message, System.Action<Machine> action)
    {
        lock (sync)
        {
            if (current == null)
            {
                return Answer(message, CLOSED, "Closed");
            }
            action(current);
            return Answer(message, OK, "OK");
        }
    }

    private static string ReadPortName(string portSettings)
    {
        // "Type:RS232;Name:COM3"
        foreach (var part in (portSettings ?? "").Split(';'))
        {
            if (part.StartsWith("Name:"))
            {
                return part.Substring("Name:".Length);
            }
        }
        return null;
    }

    private static short Answer(StringBuilder message, short code, string text)
    {
        message.Clear();
        message.Append(text);
        return code;
    }
}
