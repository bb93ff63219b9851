/*
 * Prints a few results of the Solletia.Basic helpers. It builds a payment link step by step from
 * account, amount, currency, payment reference and creditor name, with diacritics removed. It
 * converts one hex colour to text, to HSL and to a contrast colour for text. It rounds a decimal
 * in the default and the downward mode, strips diacritics from a string, and encrypts text with
 * DES, then decrypts it with the same key.
 */
using System;
using System.Drawing;
using Solletia.Basic;
using Solletia.Basic.Drawing;
using Solletia.Basic.Drawing.QRCode.Data.PayMe;
using Solletia.Basic.Security;

// Niekoľko volaní knižnice Solletia.Basic a ich výsledky
Uri payMe = PaymentLinkBuilderV2.Create(PaymentType.e_Commerce)
    .WithIBAN("SK3112000000198742637541")
    .WithAmount(12.5M)
    .WithCurrencyCode("EUR")
    .WithPaymentIdentification("/VS2025001")
    .WithCreditorName("Kaviareň Oberon")
    .RemoveDiacritical()
    .Build();
Console.WriteLine($"PayMe link:        {payMe}");

Color color = Colors.Convert_Hex_ToColor("#1E90FF");
Console.WriteLine($"#1E90FF:           {Drawing.ColorToString(color)}, {Colors.Convert_Color_ToHSL(color)}, text {Colors.Convert_Color_ToHex(Colors.GetContrastColorBlackWhite(color), true)}");

Console.WriteLine($"Round 2.345 (2):   {Numerics.Round(2.345M, 2)} / nadol {Numerics.Round(2.345M, 2, Numerics.enm_RoundType.Down)}");
Console.WriteLine($"Bez diakritiky:    {Strings.RemoveDiacriticalsEx("Zákaznícky displej")}");

string encrypted = Crypto.EncryptText("OBERON", "kľúč", Crypto.PDSAEncryptionTypes.DES);
Console.WriteLine($"DES:               {encrypted} -> {Crypto.DecryptText(encrypted, "kľúč", Crypto.PDSAEncryptionTypes.DES)}");
