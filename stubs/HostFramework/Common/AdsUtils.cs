// Stand-in for the ERP host library MyApp.Common: Spanish NIF/NIE/CIF check and IBAN (ISO 13616, mod 97) check.
using System.Numerics;

namespace MyApp.Common;

public static class AdsUtils
{
    private const string LletresNif = "TRWAGMYFPDXBNJZSQVHLCKE";
    private const string LletresCif = "JABCDEFGHI";

    public static bool ValidaCifONif(string valor)
    {
        if (string.IsNullOrWhiteSpace(valor) || valor.Length != 9) return false;
        var v = valor.ToUpperInvariant();

        // NIE: X/Y/Z + 7 digits + letter, checked as a NIF with X=0, Y=1, Z=2
        var nie = "XYZ".IndexOf(v[0]);
        if (nie >= 0) v = nie + v[1..];

        if (char.IsDigit(v[0]))
            return int.TryParse(v[..8], out var num) && v[8] == LletresNif[num % 23];

        // CIF: letter + 7 digits + control digit or letter
        if (!"ABCDEFGHJKLMNPQRSUVW".Contains(v[0]) || !v[1..8].All(char.IsDigit)) return false;
        int suma = 0;
        for (int i = 1; i <= 7; i++)
        {
            int d = v[i] - '0';
            if (i % 2 == 1) { d *= 2; d = d / 10 + d % 10; }
            suma += d;
        }
        int control = (10 - suma % 10) % 10;
        return v[8] == (char)('0' + control) || v[8] == LletresCif[control];
    }

    public static bool ValidarDigitControlIban(string iban)
    {
        if (string.IsNullOrWhiteSpace(iban)) return false;
        var v = iban.Replace(" ", string.Empty).ToUpperInvariant();
        if (v.Length < 5 || !v.All(char.IsLetterOrDigit)) return false;
        var reordenat = v[4..] + v[..4];
        var digits = string.Concat(reordenat.Select(c => char.IsLetter(c) ? (c - 'A' + 10).ToString() : c.ToString()));
        return BigInteger.Parse(digits) % 97 == 1;
    }
}
