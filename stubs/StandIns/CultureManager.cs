// Stand-in for Infralution.Localization.CultureManager, a component that no registry serves.
// The forms create it with their components container and hand it the form to manage; the
// language itself is applied at start by Program, so this component only keeps what it is given.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infralution.Localization
{
    public class CultureManager : Component
    {
        public CultureManager(IContainer container)
        {
            container.Add(this);
        }

        public Control ManagedControl { get; set; }
    }
}
