/*
 * Stand-in for AutoCAD's native acedTrans (accore.dll), which a plug-in calls through DllImport:
 * built into libaccore.so beside the plug-in. The stand-in's views are plan views, where the user,
 * world and display coordinate systems coincide, so the point comes back unchanged.
 */
int acedTrans(const double *point, const void *from, const void *to, int disp, double *result)
{
    for (int i = 0; i < 3; i++) result[i] = point[i];
    return 5100; /* RTNORM */
}
