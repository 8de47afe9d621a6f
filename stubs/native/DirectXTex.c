/* Stand-in for the DirectXTex native plug-in: the one entry XboxUserProfilePicture.cs calls. */
int InitializePlugin(int creationFlags)
{
    return creationFlags == 0 ? 0 : -1;
}
