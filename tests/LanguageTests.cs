/*
 * Reads the language files through the LanguageManager singleton. A key with no text comes back in
 * angle brackets, a line keeps everything after its first colon, and a line with no colon gives no
 * entry.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LanguageTests {
    [Fact]
    public void readsTextsFromTheLanguageFile() {
        LanguageManager.getInstance().setLanguage(SystemLanguage.English);
        Assert.Equal("Please wait...", LanguageManager.getInstance().getText("wait_dialog_text"));
        Assert.Equal("<no_such_key>", LanguageManager.getInstance().getText("no_such_key"));
    }

    [Fact]
    public void splitsAtTheFirstColonAndFallsBackToEnglish() {
        string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "languages", "French.txt");
        // The file is deleted right after setLanguage has read it, even if reading fails.
        File.WriteAllText(file, "title:A: B\nno separator\n");
        try {
            LanguageManager.getInstance().setLanguage(SystemLanguage.French);
        } finally {
            File.Delete(file);
        }
        Assert.Equal("A: B", LanguageManager.getInstance().getText("title"));
        Assert.Equal("<no separator>", LanguageManager.getInstance().getText("no separator"));
        // No Dutch file: English is read instead of failing.
        LanguageManager.getInstance().setLanguage(SystemLanguage.Dutch);
        Assert.Equal("Please wait...", LanguageManager.getInstance().getText("wait_dialog_text"));
    }
}
