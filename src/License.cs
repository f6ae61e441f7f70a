/*
 * Holds an owner name, an application name and a numeric key derived from that application name,
 * and turns the owner name and key into a five-digit registration code. The constructor sets the
 * owner and computes the key, so GenerateCode can run straight after construction.
 */
using System;
using System.Windows.Forms;

public class License 
{
    private string oName = "";
    private string rCode = "";
    private string aName = "";
    private UInt32 aKey = 0;

    public string ownerName
    {
        get { return oName; }
        set 
        {
            // A blank or whitespace-only name is replaced by DeviceID.GetID(); a null value throws
            // on Trim.
            if (value.Trim().Length > 0)
            {
                oName = value;
            }
            else
            {
                oName = DeviceID.GetID();
            }
        }
    }
    public string regCode
    {
        get { return rCode; }
        set { rCode = value; }
    }
    public string appName 
    {
        get { return aName; }
        set { aName = value; }
    }
    public UInt32 Key
    {
        get { return aKey; }
        set { aKey = value; }
    }

    public License(string applicationName)
    {
        ownerName = OwnerName.GetOwnerName();
        appName = applicationName;
        Key = 0;
        UInt32 x = 0;
        // The key is the sum of the character codes: "AB" gives 65 + 66 = 131.
        for (int i = 0; i < appName.Length; i ++)
        {
            x += appName[i];
        }

        Key = x;
    }

    internal void GenerateCode()
    {
        string iN = ownerName;
        string iA = appName;
        UInt32 code = 0;
        UInt16 regcode = 0;

        if (ownerName.Length > 10)
        {
            ownerName = ownerName.Substring(0, 5) + ownerName.Substring(ownerName.Length - 5, 5);
        }

        for (int i = 0; i < iN.Length; i ++)
        {
            if (i == 0)
            {
                code = 1;
            }
            else
            {
                code = 0;
            }

            code += 1967;
            code *= 13;
            code += (byte)iN[i] * Key;
        }

        // The cast keeps the low 16 bits, at most 65535, so padding to five digits gives a
        // fixed-length code: 42 becomes "00042".
        regcode = (UInt16)code;
        regCode = regcode.ToString().PadLeft(5, '0');
    }
}
