/// <summary>
/// Shared UI enums for wheel positions, speed units, drive layouts and background icons.
/// </summary>
public enum WheelPos
{
    FRONT_LEFT = 0,
    FRONT_RIGHT = 1,
    REAR_LEFT = 2,
    REAR_RIGHT = 3,
}
internal enum SpeedType
{
	MPH,
	KPH}
;
internal enum CarDriveType
{
	FrontWheelDrive,
	BackWheelDrive,
	FourWheelDrive}
;

/// <summary>
/// Each car takes two values: car N has BodyPaint at 2N-2 and Stikers at 2N-1, so Car3 maps to 4
/// and 5.
/// </summary>
public enum UI_Background_Icon_Enum
{
    BodyPaint_Car1 = 0,
    Stikers_Car1 = 1,
    BodyPaint_Car2 = 2,
    Stikers_Car2 = 3,
    BodyPaint_Car3 = 4,
    Stikers_Car3 = 5,
    BodyPaint_Car4 = 6,
    Stikers_Car4 = 7,
    BodyPaint_Car5 = 8,
    Stikers_Car5 = 9,
    BodyPaint_Car6 = 10,
    Stikers_Car6 = 11,
    BodyPaint_Car7 = 12,
    Stikers_Car7 = 13,
    BodyPaint_Car8 = 14,
    Stikers_Car8 = 15,
    BodyPaint_Car9 = 16,
    Stikers_Car9 = 17,
}
