/*
 * Returns the template's male fly actions for Male, and its female fly actions for any other
 * gender value.
 */
using Metadata;

namespace ActivityControllers
{
    internal static class FlyActionSelector 
    {
        public static FlyAdornmentTemplate.FlyActions SelectByGender(this FlyAdornmentTemplate template, Gender gender) 
        {
            return gender == Gender.Male ? template.maleFlyActions : template.femaleFlyActions;
        }
    }
}
