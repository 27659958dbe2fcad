/*
 * Assembles a machine as a GameObject tree: a physics child holding VehicleBase and either the
 * excavator joint chain with its rates or the dumper body joint, a grill drying child, and cargo
 * children when a wheel loader is wanted. The Vehicle component goes on the root last, and its
 * fields are filled before Awake, because Awake reads them and searches the finished tree.
 */
using UnityEngine;
using VehicleDynamics;
using VehiclePhysics;
using VehiclePhysics.Specialized;

// The host's part: builds a machine as its Unity scene would hold it and wakes its Vehicle.
public static class Scene
{
    public const float IdleRpm = 800f;
    public const float MaxRpm = 2000f;

    // An excavator by the type of its settings, with a front wheel loader arm when hasWheelLoader
    // (the backhoe loader); a dumper when there are no excavator settings.
    public static Vehicle Build(ExcavatorSettings excavatorSettings, bool hasWheelLoader)
    {
        Transform root = new GameObject().transform;
        Transform physics = Scene.Child(root, Vector3.zero);
        physics.gameObject.AddComponent<VehicleBase>();
        if (excavatorSettings != null)
        {
            ExcavatorLoaderControl control = physics.gameObject.AddComponent<ExcavatorLoaderControl>();
            // Offsets add to the parent's world position, so the chain sits at swing (0,1,0), boom
            // (0,1.5,1), arm (0,3.5,3) and rear bucket (0,1.5,4).
            control.swingJoint = Scene.Child(physics, new Vector3(0f, 1f, 0f));
            control.boomJoint = Scene.Child(control.swingJoint, new Vector3(0f, 0.5f, 1f));
            control.armJoint = Scene.Child(control.boomJoint, new Vector3(0f, 2f, 2f));
            control.rearBucketJoint = Scene.Child(control.armJoint, new Vector3(0f, -2f, 1f));
            // Hangs off the physics object, outside the swing chain and the VPPIntegration list.
            control.frontBucketJoint = Scene.Child(physics, new Vector3(0f, 0.5f, 3f));
            control.swingRate = 0.5f;
            control.boomExtendRate = 0.4f;
            control.boomContractRate = 0.3f;
            control.armExtendRate = 0.6f;
            control.armContractRate = 0.45f;
            control.rearBucketExtendRate = 0.7f;
            control.rearBucketContractRate = 0.5f;
            control.frontBucketExtendRate = 0.8f;
            control.frontBucketContractRate = 0.6f;
            control.swingInputGravity = control.boomInputGravity = control.armInputGravity = 2f;
            control.rearBucketInputGravity = control.frontBucketInputGravity = 2f;
            physics.gameObject.AddComponent<VPPIntegration>().miscellaneousTransforms = new Transform[]
            {
                control.swingJoint, control.boomJoint, control.armJoint, control.rearBucketJoint
            };
            control.rearBucketJoint.gameObject.AddComponent<CollisionChecker>();
        }
        else
        {
            DumperControl control = physics.gameObject.AddComponent<DumperControl>();
            control.dumpBodyJoint = Scene.Child(physics, new Vector3(0f, 1f, -1f));
            control.extendRate = 0.5f;
            control.contractRate = 0.25f;
        }
        // Always added, since Vehicle.Awake fetches a GrillDryControl and uses it without a null
        // check.
        Scene.Child(root, new Vector3(0f, 1f, 0f)).gameObject.AddComponent<GrillDryControl>();
        if (hasWheelLoader)
        {
            Scene.Child(root, new Vector3(0f, 1f, 0f)).gameObject.AddComponent<CargoManager>();
            // Two anchor points, at z -2 and z 2 from the root, for the CargoManager above.
            Scene.Child(root, new Vector3(0f, 1f, -2f)).gameObject.AddComponent<CargoAnchorSwitcher>();
            Scene.Child(root, new Vector3(0f, 1f, 2f)).gameObject.AddComponent<CargoAnchorSwitcher>();
        }
        Vehicle vehicle = root.gameObject.AddComponent<Vehicle>();
        vehicle.excavatorSettings = excavatorSettings;
        vehicle.hasWheelLoader = hasWheelLoader;
        vehicle.idleRpm = Scene.IdleRpm;
        vehicle.maxRpm = Scene.MaxRpm;
        // AddComponent does not run Awake, so it is sent here, after the fields it reads are set
        // and after every child it searches for exists.
        vehicle.SendMessage("Awake");
        return vehicle;
    }

    private static Transform Child(Transform parent, Vector3 position)
    {
        Transform child = new GameObject().transform;
        child.SetParent(parent);
        // The offset is applied in world space after parenting; under an unrotated parent it
        // becomes the local position.
        child.position = parent.position + position;
        return child;
    }
}
