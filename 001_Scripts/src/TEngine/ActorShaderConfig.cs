/*
 * Internal enums for shader groups and environment types; each ends with a Max member whose value
 * equals the count of members before it.
 */
namespace TEngine
{
#region Enum

    enum ActorShaderGroupType
    {
        Brdf,
        BrdfEye,
        GroupMax,
    }

    enum ActorShaderEnvType
    {
        EnvNormal,
        EnvShow,
        EnvShadow,
        EnvXRay,
        EnvAlphaFade,
        EnvShow_NoShadow,
        EnvTypeMax,
    }

#endregion

#region Other Enum

#endregion
}
