/*
 * Supplies the iOS Facebook implementation to the shared loader, adding the component if it is
 * absent.
 */
namespace Facebook
{
    using FB;

    public class IOSFacebookLoader : CompiledFacebookLoader
    {
        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>(IfNotExist.AddNew);
            }
        }
    }
}
