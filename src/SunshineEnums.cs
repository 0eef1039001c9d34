/// <summary>
/// Enumerations for shadow and light-scattering settings: cascades, resolutions, debug views,
/// sampling quality, shader sets, filters, formats and update timing. Every value is an explicit
/// int starting at 0, so settings convert to and from integers; the Square names double from 128 to
/// 1024 and the relative names step from full size down to one eighth.
/// </summary>
public enum SunshineCascadeCounts : int
{
    NoCascades = 0,
    TwoCascades = 1,
    FourCascades = 2
}

public enum SunshineCascadeResolutions : int
{
    Square128 = 0,
    Square256 = 1,
    Square512 = 2,
    Square1024 = 3
}

public enum SunshineDebugViews : int
{
    None = 0,
    Status = 1,
    Cascades = 2,
    Scatter = 3
}

public enum SunshineLightResolutions : int
{
    LowResolution = 0,
    MediumResolution = 1,
    HighResolution = 2,
    VeryHighResolution = 3,
    Custom = 4
}

public enum SunshineRelativeResolutions : int
{
    Full = 0,
    Half = 1,
    Third = 2,
    Quarter = 3,
    Fifth = 4,
    Sixth = 5,
    Seventh = 6,
    Eighth = 7
}

public enum SunshineScatterSamplingQualities : int
{
    Low = 0,
    Medium = 1,
    High = 2,
    VeryHigh = 3
}

public enum SunshineShaderSets : int
{
    Auto = 0,
    DesktopShaders = 1,
    MobileShaders = 2
}

public enum SunshineShadowFilters : int
{
    Hard = 0,
    PCF2x2 = 1,
    PCF3x3 = 2,
    PCF4x4 = 3
}

public enum SunshineShadowFormats : int
{
    Linear = 0
}

public enum SunshineUpdateInterval : int
{
    EveryFrame = 0,
    AfterXFrames = 1,
    AfterXMovement = 2,
    Manual = 3
}
