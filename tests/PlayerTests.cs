/*
 * Drives typed commands through Program.Command and expects a settings change, a printed sound
 * line at the sfx volume, and an ArgumentException for an unknown object.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void TypedClicksReachClosedPanelsAndPassNamedObjects()
    {
        Play.Shop("{\"tutorial\":99}");
        Program.Command("Settings.SetActive true");
        Program.Command("Language.value = 3");
        Program.Command("Settings.Confirm");
        Assert.Equal(3, AF.LanguageSetting);
        PlayerPrefs.SetFloat("sfx", 0.5f);
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to compare the printed line, then restored before the
        // asserts.
        Console.SetOut(output);
        Program.Command("AF.PlayAudio ShopSound2");
        Console.SetOut(console);
        Assert.Equal("sound ShopSound2 at 0.5", output.ToString().Trim());
        Assert.Equal("no object Nope", Assert.Throws<ArgumentException>(() => Program.Command("AF.PlayAudio Nope")).Message);
    }
}
