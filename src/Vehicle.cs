/*
 * Keeps a machine's parts in one list and hands them out by type. Awake builds the list from the
 * public fields, always with rpm control, Engine, ignition and tracks, then the optional parts. It
 * then lets every IVehicleReliant look up its peers, and only after that adds the backhoe loader
 * and dumper parts.
 */
using System.Collections.Generic;
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
    public class Vehicle : MonoBehaviour
    {
        public ExcavatorSettings excavatorSettings;
        public bool hasWheelLoader;
        public float idleRpm;
        public float maxRpm;

        private List<object> interiorComponents;

        public VehicleBase VehicleBase { get; private set; }

        /// <summary>
        /// Returns the first entry in insertion order that is a T, or null; before Awake the list
        /// is null and this throws.
        /// </summary>
        public T GetInteriorComponent<T>() where T : class
        {
            foreach (object interiorComponent in this.interiorComponents)
            {
                if (interiorComponent is T found)
                    return found;
            }
            return null;
        }

        private void Awake()
        {
            this.VehicleBase = this.GetComponentInChildren<VehicleBase>();
            this.interiorComponents = new List<object>();
            this.interiorComponents.Add(new HydraulicRPMControl());
            this.interiorComponents.Add(new Engine(this.idleRpm, this.maxRpm));
            this.interiorComponents.Add(new IgnitionController());
            this.interiorComponents.Add(new Tracks());
            if (this.hasWheelLoader)
                this.interiorComponents.Add(new WheelLoader());
            IExcavator excavator = null;
            // Other settings types leave excavator null, so no failure or mode parts are added.
            if (this.excavatorSettings is ExcavatorLoaderSettings loaderSettings)
                excavator = new ExcavatorLoader(loaderSettings);
            else if (this.excavatorSettings is ExcavatorBackhoeSettings backhoeSettings)
                excavator = new ExcavatorBackhoe(backhoeSettings);
            if (excavator != null)
            {
                this.interiorComponents.Add(excavator);
                this.interiorComponents.Add(new ExcavatorIgnitionFailure(excavator, this.excavatorSettings));
                if (this.excavatorSettings.hasPriorityModes)
                    this.interiorComponents.Add(new ExcavatorPriorityModes());
                if (this.excavatorSettings.hasPowerModes)
                    this.interiorComponents.Add(new HeavyLoadMode());
            }
            // Must exist in the hierarchy, because it is used without a null check.
            GrillDryControl grillDryControl = this.GetComponentInChildren<GrillDryControl>();
            grillDryControl.SetVehiclePhysics(this.VehicleBase);
            this.interiorComponents.Add(grillDryControl);
            // Every part above is already listed, so these lookups succeed whatever the order of
            // adding.
            foreach (object interiorComponent in this.interiorComponents)
                (interiorComponent as IVehicleReliant)?.SetVehicle(this);
            // Added after that pass, which therefore neither reaches them nor lets earlier parts
            // find them.
            BackhoeLoader backhoeLoader = BackhoeLoader.CreateIfBackhoeLoader(this);
            if (backhoeLoader != null)
                this.interiorComponents.Add(backhoeLoader);
            Dumper dumper = Dumper.CreateIfDumper(this);
            if (dumper != null)
                this.interiorComponents.Add(dumper);
        }
    }
}
