/*
 * Tests SettingsService, which saves AppSettings as JSON under the per-user local application data
 * folder and loads them back with defaults. Also tests StartupService, which adds or removes a
 * value under the current user's Run registry key. Settings tests point that folder at a new
 * temporary directory before building the service.
 */
using Microsoft.Win32;
using MoonPhase3000.Models;
using MoonPhase3000.Services;
using Xunit;

namespace MoonPhase3000.Tests;

public class SettingsServiceTests
{
    // LocalApplicationData follows XDG_DATA_HOME on Linux; each test gets a fresh folder.
    private static (SettingsService Service, string File) Fresh()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        // Sets the variable for the whole process, so each test calls Fresh first to avoid reading
        // another test's folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
        return (new SettingsService(), Path.Combine(dir, "MoonPhase3000", "settings.json"));
    }

    [Fact]
    public void SavedSettingsAreLoadedBack()
    {
        var (service, _) = Fresh();
        service.Save(new AppSettings { Appearance = MoonAppearance.Classic, SouthernHemisphere = true });
        var loaded = service.Load();
        Assert.Equal(MoonAppearance.Classic, loaded.Appearance);
        Assert.True(loaded.SouthernHemisphere);
    }

    [Fact]
    public void MissingCorruptOrOutOfRangeSettingsFallBack()
    {
        var (service, file) = Fresh();
        var loaded = service.Load();
        Assert.Equal(MoonAppearance.Photo, loaded.Appearance);
        Assert.False(loaded.SouthernHemisphere);
        Assert.False(loaded.StartWithWindows);

        Directory.CreateDirectory(Path.GetDirectoryName(file)!);
        File.WriteAllText(file, "{ not json");
        // Unparseable JSON yields the defaults instead of throwing.
        Assert.Equal(MoonAppearance.Photo, service.Load().Appearance);

        // Appearance 7 is outside the enum, yet SouthernHemisphere is still read: only the bad
        // field falls back to Photo.
        File.WriteAllText(file, """{"SouthernHemisphere":true,"Appearance":7}""");
        loaded = service.Load();
        Assert.Equal(MoonAppearance.Photo, loaded.Appearance);
        Assert.True(loaded.SouthernHemisphere);
    }
}

public class StartupServiceTests
{
    private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

    [Fact]
    public void EnablingStoresTheQuotedProgramPathAndDisablingRemovesIt()
    {
        StartupService.SetEnabled(true);
        Assert.True(StartupService.IsEnabled());
        using (var key = Registry.CurrentUser.OpenSubKey(RunKey))
            Assert.Equal("\"" + Environment.ProcessPath + "\"", key!.GetValue("MoonPhase3000"));

        StartupService.SetEnabled(false);
        Assert.False(StartupService.IsEnabled());
        // Disabling when nothing is stored must not throw.
        StartupService.SetEnabled(false);
        Assert.False(StartupService.IsEnabled());

        using (var key = Registry.CurrentUser.CreateSubKey(RunKey))
            key.SetValue("MoonPhase3000", " ");
        Assert.False(StartupService.IsEnabled());
    }
}
