/*
 * Builds the credits rich text once at Start: a localized title, then sections that each open with
 * a localized heading in black at size 35, followed by fixed name lines, and ending with a font
 * license notice. The tags only render if rich text is enabled on the target Text.
 */
using System.Text;
using HMLocalization;
using UnityEngine;
using UnityEngine.UI;

public class CreditsText : MonoBehaviour
{
    [SerializeField]
    private Text _text;

    void Start()
    {
        StringBuilder creditsText = new StringBuilder();
        creditsText.Append(LocalizationManager.LocalizedString("CreditsTitle"));
        // The blank line after each block separates it from the next heading.
        creditsText.Append("\n\n");

        // Localized strings are format arguments, not part of the format itself, so braces in a
        // translation can't break AppendFormat.
        creditsText.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsMain"));
        creditsText.Append("Alex \"Sparrow\" Doe\n\n");

        creditsText.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsVerySpecialThanksTo"));
        creditsText.Append("Bianca Doe\n");
        creditsText.Append("Publishing Crew\n\n");

        creditsText.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsSpecialThanksTo"));
        creditsText.Append("Clara Doe\n");
        creditsText.Append("Alex Doe\n");
        creditsText.Append("Dana Doe\n\n");

        creditsText.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsLocalization"));
        creditsText.Append("Lingua Group\n");
        creditsText.Append("Eduardo Ramos\n\n");

        creditsText.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsBetatesters"));
        creditsText.Append("Ivan Brook\nMilo Brook\nOscar Brook\nDana Doe\nJonas Reed\nFelix Stone\nHugo Lane\nIgor Crane\nLeo Marsh\nNora Finch\nOtto Finch\nRafael Wood\nEduardo Ramos\nSimon Frost\nVictor Hale\nTobias Gray\nQuentin Gray\n");
        creditsText.Append("Lucas Hill\nAdrian Vale\nBruno Cole\nWesley Knight\nGabriel Moss\nRoland Pike\nElias Hart\nJulian Price\nDorian Webb\nTheo Banks\nFrida Lowe\nSam Rowe\nNico Park\nCaspar Dunn\nOliver Nash\nMax Ridley\nKai Fenton\nHenrik Ash\nArthur Bell\nRonan Fox\n");
        creditsText.Append("...\n\n");

        creditsText.AppendFormat("<color=#000000><size=35>{0}</size></color>\n", LocalizationManager.LocalizedString("CreditsFont"));
        creditsText.Append("<size=35>Font Designer (font.designer@fonts.example),\nwith Reserved Font Names “Amatic” “Amatic Bold” and “Amatic Regular”\nThis Font Software is licensed under the SIL Open Font License, Version 1.1.</size>");

        // The text is assigned once, so a language change after Start shows only when the object
        // is created again.
        _text.text = creditsText.ToString();
    }
}
