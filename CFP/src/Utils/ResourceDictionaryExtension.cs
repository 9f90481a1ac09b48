/*
 * Loads XAML resource dictionaries from relative paths inside the application and merges them into
 * a target dictionary. ApplyTheme clears the target, then adds the language dictionary for the
 * current culture, falling back to DefaultLanguage, followed by the theme's skin. AddDialogFrame
 * adds the theme's dialog frame dictionary without clearing anything.
 */
using System;
using System.Windows;

namespace CFP.Utils
{
    internal static class ResourceDictionaryExtension
    {
        public static void AddDialogFrame(this ResourceDictionary resouce, VeldedexTheme theme)
        {
            // The theme value is formatted with ToString, so a value named X maps to
            // Themes\X\DialogFrame.xaml.
            string skinName = string.Format(@"Themes\{0}\DialogFrame.xaml", theme);
            ResourceDictionary rd = Application.LoadComponent(new Uri(skinName, UriKind.Relative)) as ResourceDictionary;
            if (rd != null)
            {
                resouce.MergedDictionaries.Add(rd);
            }
        }
        public static void ApplyTheme(this ResourceDictionary resouce, VeldedexTheme theme)
        {
            // A culture name such as zh-CN selects Languages\zh-CN.xaml.
            string cultureInfoName = System.Globalization.CultureInfo.CurrentCulture.Name;
            ResourceDictionary rdLanguage = null;
            try
            {
                rdLanguage = Application.LoadComponent(new Uri(string.Format("Languages\\{0}.xaml", cultureInfoName), UriKind.Relative)) as ResourceDictionary;
            }
            catch (System.IO.IOException)
            {
                // a culture with no file of its own: LoadComponent throws rather than returning null
            }
            //如果没有找到指定语言的资源文件则使用作为中文默认值（开发时应该尽量消除这种情况）
            if (rdLanguage == null)
            {
                rdLanguage = Application.LoadComponent(new Uri("Languages\\DefaultLanguage.xaml", UriKind.Relative)) as ResourceDictionary;
            }

            ResourceDictionary skin = Application.LoadComponent(new Uri(string.Format(@"Themes\{0}.xaml", theme), UriKind.Relative)) as ResourceDictionary;

            // Every load happens before Clear, so an exception from the fallback or skin load
            // leaves the target untouched.
            resouce.Clear();
            if (rdLanguage != null)
            {
                resouce.MergedDictionaries.Add(rdLanguage);
            }
            if (skin != null)
            {
                // Added after the language dictionary; merged dictionaries added later win on key
                // lookup, so skin keys override language keys with the same name.
                resouce.MergedDictionaries.Add(skin);
            }

        }
    }
}
