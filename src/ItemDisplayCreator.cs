/*
 * Turns an item id into a concrete ItemDisplay by reading the template's class_name and matching
 * it against the names of six display types.
 */
using Metadata;
using LANRAREL;

public class ItemDisplayCreator
{
    public ItemDisplayCreator()
    {
    }

    public static ItemDisplay Create(int id)
    {
        IvtrItemTemplate ivtrTemplate = Template.GetValue(id) as IvtrItemTemplate;
        if (ivtrTemplate == null)
        {
            UnityEngine.Debug.Log("Item error:id = " + id);
            return null;
        }
        string className = ivtrTemplate.class_name;
        if (string.IsNullOrEmpty(className))
        {
            UnityEngine.Debug.Log("Item: " + id + " dot not has class_name");
            return null;
        }
        // Matching compares against the bare type name, so a class_name of "FlyAdornment" builds a
        // FlyAdornment. The comparison is case-sensitive.
        if (className == typeof(PictureItem).Name)
        {
            return new PictureItem(id);
        }
        else if (className == typeof(CharacterElement).Name)
        {
            return new CharacterElement(id);
        }
        else if (className == typeof(Adorment).Name)
        {
            return new Adorment(id);
        }
        else if (className == typeof(TrialCard).Name)
        {
            return new TrialCard(id);
        }
        else if (className == typeof(FlyAdornment).Name)
        {
            return new FlyAdornment(id);
        }
        else if (className == typeof(RideAdorment).Name)
            return new RideAdorment(id);
        // An unrecognised class_name returns null without logging.
        return null;
    }
}
