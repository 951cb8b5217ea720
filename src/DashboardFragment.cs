/// <summary>
/// The supervisor's page after login, the fixed home in their place.
/// </summary>
class DashboardFragment : HomeFragment
{
    protected override int LayoutId
    {
        get { return Resource.Layout.fragment_dashboard; }
    }
}
