/*
 * Trial card display whose icon path follows the template's gender. IsDone starts the asset bundle
 * download on its first query, then reports true once it finishes without error.
 */
using Metadata;

internal class TrialCard : ItemDisplay
{
    public TrialCard(int id)
    {
        var temp = Template.GetValue(id) as TrialCardTemplate;
        if (temp.gender == Gender.Male)
        {
            Path = temp.boy_icon_name;
        }
        else
        {
            Path = temp.girl_icon_name;
        }
    }

    public override bool IsDone
    {
        get
        {
            // The download starts lazily here, so later polls only check its progress.
            if (ModelTexture == null)
            {
                ModelTexture = Game.TryDownloadAssetBundle(Path);
            }

            if (!ModelTexture.isDone || !ModelTexture.noerror)
                return false;
            return true;
        }
    }

    public string Path { get; private set; }
}
