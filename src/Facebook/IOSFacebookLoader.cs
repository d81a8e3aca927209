/*
 * Supplies the loader's Facebook implementation as the iOS component obtained from the factory.
 */
using UnityEngine;

namespace Facebook
{
    public class IOSFacebookLoader : CompiledFacebookLoader
    {

        protected override IFacebook fb
        {
            get
            {
                return FBComponentFactory.GetComponent<IOSFacebook>();
            }
        }
    }
}
