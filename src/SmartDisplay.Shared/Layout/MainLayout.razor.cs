using Microsoft.AspNetCore.Components;

namespace SmartDisplay.Shared.Layout;

public partial class MainLayout : LayoutComponentBase
{

}
