/*
 * Localizes a SpriteText when it starts. For Chinese it keeps only the text between <CN> and
 * </CN>; for any other language it keeps what comes before <CN>.
 */
using UnityEngine;

public class NoticeMenu : MonoBehaviour 
{
    public SpriteText spriteText;
	void Start () 
    {
		if(spriteText == null) spriteText = GetComponent("SpriteText") as SpriteText;
		
        string s = spriteText.Text;
		
        SystemLanguage texLang = SystemLanguage.English;
		
		// On iPhone the language comes from FennoDor, otherwise from Application.systemLanguage.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			if (FennoDor.fennodor_if_chinese() == 1)
			{
            texLang = SystemLanguage.Chinese;
			}
			
        }
        else
        {
            texLang = Application.systemLanguage;
        }
		
        if (texLang == SystemLanguage.Chinese)
        {
            // For example, "Hi<CN>你好</CN>" gives a start of 6 and a length of 2, leaving 你好. A
            // missing </CN> gives a negative length, and the text is left unchanged.
            int startIndex = s.IndexOf("<CN>") + "<CN>".Length;
            int lenIndex = s.IndexOf("</CN>") - startIndex;

            if (lenIndex <= 0) return;

            spriteText.Text = s.Substring(startIndex, lenIndex);
        }
        else
        {
            int cnIndex = s.IndexOf("<CN>");
            if (cnIndex >= 0) spriteText.Text = s.Remove(cnIndex);
        }


		
	}
}
