/*
 * Holds fixed per-language tables of UI strings under shared keys for shop page titles and times
 * of day. DefineLanguage points the public Container at the Russian table, and callers such as
 * ShopService read from Container. Container starts empty, so a lookup made before DefineLanguage
 * throws KeyNotFoundException.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Infrastructure.Services.LocalizationService
{
    public static class Localization 
    {
        public static Dictionary<string, string> Container = new Dictionary<string, string>();

        private static Dictionary<string, string> ContainerRU = new Dictionary<string, string>() {

            {"HeadPage", "Голова" },
            {"FacePage", "Лицо" },
            {"BodyPage", "Туловище" },
            {"ArmPage", "Руки" },
            {"LegsPage", "Ноги" },
            {"Morning", "Утро" },
            {"Day", "День" },
            {"Evening", "Вечер" },
            {"Night", "Ночь" }
        };

        private static Dictionary<string, string> ContainerEN = new Dictionary<string, string>() {

            {"HeadPage", "Head" },
            {"FacePage", "Face" },
            {"BodyPage", "Body" },
            {"ArmPage", "Arms" },
            {"LegsPage", "Legs" },
            {"Morning", "Morning" },
            {"Day", "Day" },
            {"Evening", "Evening" },
            {"Night", "Night" }
        };
        private static Dictionary<string, string> ContainerTR = new Dictionary<string, string>() {

            {"HeadPage", "Kafa" },
            {"FacePage", "Yuz" },
            {"BodyPage", "Vucut" },
            {"ArmPage", "Silah" },
            {"LegsPage", "Bacaklar" },
            {"Morning", "Sabah" },
            {"Day", "Gunduz" },
            {"Evening", "Aksam" },
            {"Night", "Gece" }
        };

        public static void DefineLanguage()
        {
            // Container is set to the same dictionary instance, not to a copy, so a change made
            // through Container also shows in the Russian table.
            Container = ContainerRU;
        }

    }
}
