/*
 * Converts objects between two parallel type families: the types in Proxy namespaces and their
 * counterparts outside them. It covers a simulation state, a table entity, and the shapes,
 * materials, joints, poses and vectors that entity contains. The static constructor fills one
 * shared proxy state object and then calls Register, which hands every converter to TransformBase
 * keyed by the type it reads: AddProxyTransform for proxy inputs, AddSourceTransform for the
 * others. Each converter builds a new target, assigns plain members directly and passes nested
 * members to the matching converter in the same direction, so one call on a table entity walks its
 * whole member tree. Guarded members that are null stay null, as do null list or array entries,
 * while vector, pose, quaternion and Vector4 members are converted with no null check.
 */
using System;
using System.Collections.Generic;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Transforms;
using Microsoft.Dss.Core.Utilities;

using Robotics.SampleSimulation.Proxy;
using SimulationProxy = Microsoft.Robotics.Simulation.Proxy;
using Robotics.SampleSimulation;
using Microsoft.Dss.Core;
using W3C.Soap;

namespace Dss.Transforms.TransformSampleSimulation
{
    /// <summary>
    /// Declarative transofrmation support for this service
    /// </summary>
    /// <remarks>
    /// Contains static transformation methods registered with the transform base.
    /// </remarks>
    public class Transforms : TransformBase
    {
    #region FIELDS
    /// <summary>
    /// Shared proxy state object created once in the static constructor. The source-to-proxy state
    /// converter returns this same reference on every call instead of building a new one. All
    /// callers of that converter therefore hold one object, and a change made through any of them
    /// is seen by the rest.
    /// </summary>
    private static Robotics.SampleSimulation.Proxy.SampleSimulationState _instance_Robotics_SampleSimulation_Proxy_SampleSimulationState;
    
    #endregion

        #region constructor

        /// <summary>
        /// Transforms class static constructor
        /// </summary>
        static Transforms()
        {
            // Assigned before Register so the field is already set by the time any converter can
            // be reached. That holds whether the converter is reached through a registered
            // delegate or a direct call, because either path first runs this static constructor.
            _instance_Robotics_SampleSimulation_Proxy_SampleSimulationState = new Robotics.SampleSimulation.Proxy.SampleSimulationState(); 
            // Registration happens here, so TransformBase only knows these converters once
            // something first touches this class. C# runs a static constructor once, before the
            // first access to a static member or the first instance is made.
            Register();
        }

        /// <summary>
        /// Register Transforms
        /// </summary>

        public static void Register()
        {
            // Registers the 27 converter pairs, one call per direction. AddProxyTransform is keyed
            // by a Proxy type and given the converter that reads it; AddSourceTransform is keyed
            // by the matching non-proxy type and given the reverse converter. A type left out of
            // this list has no registered converter even if its method exists below; every method
            // in the TRANSFORMS region appears in exactly one call here. An explicit outside call
            // to this method registers every pair again, on top of the static constructor's own
            // call.
            AddProxyTransform(typeof(Robotics.SampleSimulation.Proxy.SampleSimulationState), new Transform(Transform_Robotics_SampleSimulation_Proxy_SampleSimulationState_TO_Robotics_SampleSimulation_SampleSimulationState));
            AddSourceTransform(typeof(Robotics.SampleSimulation.SampleSimulationState),  new Transform(Transform_Robotics_SampleSimulation_SampleSimulationState_TO_Robotics_SampleSimulation_Proxy_SampleSimulationState));
            // The TableEntity pair starts the deepest walk in this class, reaching shapes,
            // materials, joints and entity state through nested calls.
            AddProxyTransform(typeof(Robotics.SampleSimulation.Proxy.TableEntity), new Transform(Transform_Robotics_SampleSimulation_Proxy_TableEntity_TO_Robotics_SampleSimulation_TableEntity));
            AddSourceTransform(typeof(Robotics.SampleSimulation.TableEntity),  new Transform(Transform_Robotics_SampleSimulation_TableEntity_TO_Robotics_SampleSimulation_Proxy_TableEntity));
            // Shape wrappers and their property types are registered separately, so a lone
            // BoxShapeProperties or SphereShapeProperties can be looked up and converted without
            // an enclosing shape.
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Physics.Proxy.BoxShape), new Transform(Transform_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShape_TO_Microsoft_Robotics_Simulation_Physics_BoxShape));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.Physics.BoxShape),  new Transform(Transform_Microsoft_Robotics_Simulation_Physics_BoxShape_TO_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShape));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Physics.Proxy.BoxShapeProperties), new Transform(Transform_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_BoxShapeProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.Physics.BoxShapeProperties),  new Transform(Transform_Microsoft_Robotics_Simulation_Physics_BoxShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShapeProperties));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Physics.Proxy.MaterialProperties), new Transform(Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialProperties_TO_Microsoft_Robotics_Simulation_Physics_MaterialProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.Physics.MaterialProperties),  new Transform(Transform_Microsoft_Robotics_Simulation_Physics_MaterialProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialProperties));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Physics.Proxy.MaterialAdvancedProperties), new Transform(Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_MaterialAdvancedProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.Physics.MaterialAdvancedProperties),  new Transform(Transform_Microsoft_Robotics_Simulation_Physics_MaterialAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialAdvancedProperties));
            // SpringProperties is reached from three places below: material advanced properties,
            // joint drives and joint limits. All three call these same two methods directly rather
            // than going through the registry.
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.SpringProperties), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_SpringProperties_TO_Microsoft_Robotics_PhysicalModel_SpringProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.SpringProperties),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_SpringProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_SpringProperties));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Physics.Proxy.SphereShape), new Transform(Transform_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShape_TO_Microsoft_Robotics_Simulation_Physics_SphereShape));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.Physics.SphereShape),  new Transform(Transform_Microsoft_Robotics_Simulation_Physics_SphereShape_TO_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShape));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Physics.Proxy.SphereShapeProperties), new Transform(Transform_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_SphereShapeProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.Physics.SphereShapeProperties),  new Transform(Transform_Microsoft_Robotics_Simulation_Physics_SphereShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShapeProperties));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.Joint), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_Joint_TO_Microsoft_Robotics_PhysicalModel_Joint));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.Joint),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_Joint_TO_Microsoft_Robotics_PhysicalModel_Proxy_Joint));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.JointProperties), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointProperties_TO_Microsoft_Robotics_PhysicalModel_JointProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.JointProperties),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_JointProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointProperties));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.JointLinearProperties), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointLinearProperties_TO_Microsoft_Robotics_PhysicalModel_JointLinearProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.JointLinearProperties),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_JointLinearProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointLinearProperties));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_JointDriveProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.JointDriveProperties),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.JointProjectionProperties), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointProjectionProperties_TO_Microsoft_Robotics_PhysicalModel_JointProjectionProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.JointProjectionProperties),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_JointProjectionProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointProjectionProperties));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.EntityJointConnector), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_EntityJointConnector_TO_Microsoft_Robotics_PhysicalModel_EntityJointConnector));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.EntityJointConnector),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_EntityJointConnector_TO_Microsoft_Robotics_PhysicalModel_Proxy_EntityJointConnector));
            // Vector3 is the most widely shared leaf. Mesh members, shape dimensions, anisotropy
            // direction, joint targets, connector axes, entity velocities, inertia tensors and
            // pose positions all go through this one pair.
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.Vector3), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.Vector3),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Proxy.EntityState), new Transform(Transform_Microsoft_Robotics_Simulation_Proxy_EntityState_TO_Microsoft_Robotics_Simulation_EntityState));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.EntityState),  new Transform(Transform_Microsoft_Robotics_Simulation_EntityState_TO_Microsoft_Robotics_Simulation_Proxy_EntityState));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Proxy.RenderingAssets), new Transform(Transform_Microsoft_Robotics_Simulation_Proxy_RenderingAssets_TO_Microsoft_Robotics_Simulation_RenderingAssets));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.RenderingAssets),  new Transform(Transform_Microsoft_Robotics_Simulation_RenderingAssets_TO_Microsoft_Robotics_Simulation_Proxy_RenderingAssets));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Physics.Proxy.MassDensity), new Transform(Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MassDensity_TO_Microsoft_Robotics_Simulation_Physics_MassDensity));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.Physics.MassDensity),  new Transform(Transform_Microsoft_Robotics_Simulation_Physics_MassDensity_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MassDensity));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Physics.Proxy.ShapeAdvancedProperties), new Transform(Transform_Microsoft_Robotics_Simulation_Physics_Proxy_ShapeAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_ShapeAdvancedProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.Physics.ShapeAdvancedProperties),  new Transform(Transform_Microsoft_Robotics_Simulation_Physics_ShapeAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_ShapeAdvancedProperties));
            // The Pose pair serves shape local poses, entity poses and centers of mass. Each pose
            // call in turn runs one Vector3 and one Quaternion conversion.
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.Pose), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_Pose_TO_Microsoft_Robotics_PhysicalModel_Pose));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.Pose),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_Pose_TO_Microsoft_Robotics_PhysicalModel_Proxy_Pose));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.Quaternion), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Quaternion));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.Quaternion),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.Vector4), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector4_TO_Microsoft_Robotics_PhysicalModel_Vector4));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.Vector4),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_Vector4_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector4));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Physics.Proxy.ContactNotificationFilter), new Transform(Transform_Microsoft_Robotics_Simulation_Physics_Proxy_ContactNotificationFilter_TO_Microsoft_Robotics_Simulation_Physics_ContactNotificationFilter));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.Physics.ContactNotificationFilter),  new Transform(Transform_Microsoft_Robotics_Simulation_Physics_ContactNotificationFilter_TO_Microsoft_Robotics_Simulation_Physics_Proxy_ContactNotificationFilter));
            AddProxyTransform(typeof(Microsoft.Robotics.Simulation.Physics.Proxy.MaterialOpticalProperties), new Transform(Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialOpticalProperties_TO_Microsoft_Robotics_Simulation_Physics_MaterialOpticalProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.Simulation.Physics.MaterialOpticalProperties),  new Transform(Transform_Microsoft_Robotics_Simulation_Physics_MaterialOpticalProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialOpticalProperties));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.JointAngularProperties), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointAngularProperties_TO_Microsoft_Robotics_PhysicalModel_JointAngularProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.JointAngularProperties),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_JointAngularProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointAngularProperties));
            AddProxyTransform(typeof(Microsoft.Robotics.PhysicalModel.Proxy.JointLimitProperties), new Transform(Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_JointLimitProperties));
            AddSourceTransform(typeof(Microsoft.Robotics.PhysicalModel.JointLimitProperties),  new Transform(Transform_Microsoft_Robotics_PhysicalModel_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties));
        }

        #endregion


        #region TRANSFORMS
        /// <summary>
        /// Proxy-to-source state converter. It never reads its argument: each call returns a fresh,
        /// default-constructed source SampleSimulationState. Nothing from the proxy object is
        /// copied, and a null or wrongly typed input gives the same result.
        /// </summary>
        public static object Transform_Robotics_SampleSimulation_Proxy_SampleSimulationState_TO_Robotics_SampleSimulation_SampleSimulationState(object transformFrom)
        {
            return new Robotics.SampleSimulation.SampleSimulationState();
        }


        /// <summary>
        /// Source-to-proxy state converter. The argument is ignored, and the static instance built
        /// in the static constructor is returned rather than a new object, so converting two
        /// different states yields the identical reference. Unlike every other converter here, the
        /// result is shared: a caller that changes it changes what every later caller receives.
        /// </summary>
        public static object Transform_Robotics_SampleSimulation_SampleSimulationState_TO_Robotics_SampleSimulation_Proxy_SampleSimulationState(object ignore)
        {
            return _instance_Robotics_SampleSimulation_Proxy_SampleSimulationState;
        }
        /// <summary>
        /// Converts a proxy table entity into a new source TableEntity. The input must be a
        /// non-null Proxy.TableEntity; the as cast gives null for any other object, and the first
        /// read of vptr then throws NullReferenceException. Shape lists and the parent joint are
        /// rebuilt through their own converters, the mesh vectors through the Vector3 converter and
        /// the state through the EntityState converter. The result therefore shares no converted
        /// sub-object with the input.
        /// </summary>
        public static object Transform_Robotics_SampleSimulation_Proxy_TableEntity_TO_Robotics_SampleSimulation_TableEntity(object transformFrom)
        {
            Robotics.SampleSimulation.TableEntity retval = new Robotics.SampleSimulation.TableEntity();
            Robotics.SampleSimulation.Proxy.TableEntity vptr = transformFrom as Robotics.SampleSimulation.Proxy.TableEntity;
            // A null BoxShapes list is skipped, leaving retval.BoxShapes at whatever the
            // TableEntity constructor set. A non-null list, even an empty one, is replaced by a
            // new list.
            if (vptr.BoxShapes != null)
            {
                retval.BoxShapes = new List<Microsoft.Robotics.Simulation.Physics.BoxShape>();
                foreach (Microsoft.Robotics.Simulation.Physics.Proxy.BoxShape _BoxShape in vptr.BoxShapes)
                {
                    // Each entry keeps its position, and a null entry is stored as null instead of
                    // being converted. For example, box A, null, box B becomes a three-entry list
                    // with null in the middle. The cast to BoxShape is needed because every
                    // converter returns object.
                    retval.BoxShapes.Add(_BoxShape == null ? null : (Microsoft.Robotics.Simulation.Physics.BoxShape)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShape_TO_Microsoft_Robotics_Simulation_Physics_BoxShape(_BoxShape));
                }

            }

            // The sphere list is handled independently of the box list, so one may be null and
            // skipped while the other is rebuilt entry by entry.
            if (vptr.SphereShapes != null)
            {
                retval.SphereShapes = new List<Microsoft.Robotics.Simulation.Physics.SphereShape>();
                foreach (Microsoft.Robotics.Simulation.Physics.Proxy.SphereShape _SphereShape in vptr.SphereShapes)
                {
                    retval.SphereShapes.Add(_SphereShape == null ? null : (Microsoft.Robotics.Simulation.Physics.SphereShape)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShape_TO_Microsoft_Robotics_Simulation_Physics_SphereShape(_SphereShape));
                }

            }

            // Flags and ChildCount are copied as stored. ChildCount is not recounted from the
            // converted shape lists, so it keeps the input's value whatever the list sizes.
            retval.Flags = vptr.Flags;
            retval.ChildCount = vptr.ChildCount;
            // ParentJoint is checked for null first because the Joint converter reads vptr.State
            // immediately and would throw on a null input.
            retval.ParentJoint = vptr.ParentJoint == null ? null : (Microsoft.Robotics.PhysicalModel.Joint)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Joint_TO_Microsoft_Robotics_PhysicalModel_Joint(vptr.ParentJoint);
            // ReferenceFrame and ServiceContract are assigned without conversion, so the result
            // holds the same values the input holds.
            retval.ReferenceFrame = vptr.ReferenceFrame;
            retval.ServiceContract = vptr.ServiceContract;
            // The three mesh vectors go through the Vector3 converter with no null check, unlike
            // ParentJoint and State. That converter casts its argument directly and copies X, Y
            // and Z into a new source vector.
            retval.MeshScale = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.MeshScale);
            retval.MeshRotation = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.MeshRotation);
            retval.MeshTranslation = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.MeshTranslation);
            // A null State stays null. Otherwise the EntityState converter builds new rendering
            // assets, pose, velocities and mass data for the result.
            retval.State = vptr.State == null ? null : (Microsoft.Robotics.Simulation.EntityState)Transform_Microsoft_Robotics_Simulation_Proxy_EntityState_TO_Microsoft_Robotics_Simulation_EntityState(vptr.State);
            return retval;
        }


        /// <summary>
        /// Reverse of the proxy table entity converter. It builds a new Proxy.TableEntity from a
        /// source TableEntity with the same null handling, list rebuilding and member order,
        /// calling the source-to-proxy converter for every nested member. A non-TableEntity input
        /// again turns vptr into null and fails on the first member read.
        /// </summary>
        public static object Transform_Robotics_SampleSimulation_TableEntity_TO_Robotics_SampleSimulation_Proxy_TableEntity(object transformFrom)
        {
            Robotics.SampleSimulation.Proxy.TableEntity retval = new Robotics.SampleSimulation.Proxy.TableEntity();
            Robotics.SampleSimulation.TableEntity vptr = transformFrom as Robotics.SampleSimulation.TableEntity;
            // A null source list leaves the proxy's BoxShapes untouched. Otherwise a new proxy
            // list with the same count and order is filled, nulls included.
            if (vptr.BoxShapes != null)
            {
                retval.BoxShapes = new List<Microsoft.Robotics.Simulation.Physics.Proxy.BoxShape>();
                foreach (Microsoft.Robotics.Simulation.Physics.BoxShape _BoxShape in vptr.BoxShapes)
                {
                    // Each box goes through the source-to-proxy BoxShape converter. A two-box list
                    // with one null entry gives a two-entry proxy list whose null stays at the
                    // same index.
                    retval.BoxShapes.Add(_BoxShape == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.BoxShape)Transform_Microsoft_Robotics_Simulation_Physics_BoxShape_TO_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShape(_BoxShape));
                }

            }

            // As in the other direction, the sphere list is independent of the box list: either
            // may be null while the other is converted.
            if (vptr.SphereShapes != null)
            {
                retval.SphereShapes = new List<Microsoft.Robotics.Simulation.Physics.Proxy.SphereShape>();
                foreach (Microsoft.Robotics.Simulation.Physics.SphereShape _SphereShape in vptr.SphereShapes)
                {
                    retval.SphereShapes.Add(_SphereShape == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.SphereShape)Transform_Microsoft_Robotics_Simulation_Physics_SphereShape_TO_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShape(_SphereShape));
                }

            }

            // Plain members are copied as is, ChildCount included, without recounting the lists
            // just built.
            retval.Flags = vptr.Flags;
            retval.ChildCount = vptr.ChildCount;
            // The null guard is needed because the source-to-proxy Joint converter dereferences
            // its input immediately.
            retval.ParentJoint = vptr.ParentJoint == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.Joint)Transform_Microsoft_Robotics_PhysicalModel_Joint_TO_Microsoft_Robotics_PhysicalModel_Proxy_Joint(vptr.ParentJoint);
            retval.ReferenceFrame = vptr.ReferenceFrame;
            retval.ServiceContract = vptr.ServiceContract;
            // Mesh scale, rotation and translation each become a new proxy Vector3 with X, Y and Z
            // copied; no null check is made for these members.
            retval.MeshScale = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.MeshScale);
            retval.MeshRotation = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.MeshRotation);
            retval.MeshTranslation = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.MeshTranslation);
            // State conversion reaches rendering assets, pose, both velocities and mass density,
            // each converted into its proxy form.
            retval.State = vptr.State == null ? null : (Microsoft.Robotics.Simulation.Proxy.EntityState)Transform_Microsoft_Robotics_Simulation_EntityState_TO_Microsoft_Robotics_Simulation_Proxy_EntityState(vptr.State);
            return retval;
        }


        /// <summary>
        /// Builds a new source BoxShape whose only member set here is BoxState. The input must be a
        /// Proxy.BoxShape; with any other type vptr is null and reading BoxState throws. A null
        /// BoxState is kept as null rather than passed on, since the properties converter would
        /// fail on null.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShape_TO_Microsoft_Robotics_Simulation_Physics_BoxShape(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.BoxShape retval = new Microsoft.Robotics.Simulation.Physics.BoxShape();
            Microsoft.Robotics.Simulation.Physics.Proxy.BoxShape vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.Proxy.BoxShape;
            retval.BoxState = vptr.BoxState == null ? null : (Microsoft.Robotics.Simulation.Physics.BoxShapeProperties)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_BoxShapeProperties(vptr.BoxState);
            return retval;
        }
        /// <summary>
        /// Mirror of the proxy-to-source BoxShape converter. Only BoxState is carried over, through
        /// the source-to-proxy BoxShapeProperties converter, and a null BoxState stays null.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_BoxShape_TO_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShape(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.Proxy.BoxShape retval = new Microsoft.Robotics.Simulation.Physics.Proxy.BoxShape();
            Microsoft.Robotics.Simulation.Physics.BoxShape vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.BoxShape;
            retval.BoxState = vptr.BoxState == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.BoxShapeProperties)Transform_Microsoft_Robotics_Simulation_Physics_BoxShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShapeProperties(vptr.BoxState);
            return retval;
        }
        /// <summary>
        /// Builds source BoxShapeProperties from the proxy form. Name, ShapeId, Radius,
        /// TextureFileName and EnableContactNotifications are assigned directly. Dimensions,
        /// LocalPose and DiffuseColor pass through the Vector3, Pose and Vector4 converters without
        /// a null check. Material, MassDensity, Advanced and ContactFilter pass through their
        /// converters only when non-null. The member set matches the SphereShapeProperties
        /// conversion below one for one.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_BoxShapeProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.BoxShapeProperties retval = new Microsoft.Robotics.Simulation.Physics.BoxShapeProperties();
            Microsoft.Robotics.Simulation.Physics.Proxy.BoxShapeProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.Proxy.BoxShapeProperties;
            retval.Name = vptr.Name;
            retval.ShapeId = vptr.ShapeId;
            // Dimensions is converted by value: X, Y and Z are copied into a new source vector.
            retval.Dimensions = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.Dimensions);
            retval.Radius = vptr.Radius;
            // A MaterialProperties object shared by several shapes is converted once per use here.
            // The results therefore hold separate copies rather than one shared material.
            retval.Material = vptr.Material == null ? null : (Microsoft.Robotics.Simulation.Physics.MaterialProperties)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialProperties_TO_Microsoft_Robotics_Simulation_Physics_MaterialProperties(vptr.Material);
            // Mass density conversion also converts its inertia tensor and its center-of-mass
            // pose.
            retval.MassDensity = vptr.MassDensity == null ? null : (Microsoft.Robotics.Simulation.Physics.MassDensity)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MassDensity_TO_Microsoft_Robotics_Simulation_Physics_MassDensity(vptr.MassDensity);
            retval.Advanced = vptr.Advanced == null ? null : (Microsoft.Robotics.Simulation.Physics.ShapeAdvancedProperties)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_ShapeAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_ShapeAdvancedProperties(vptr.Advanced);
            // LocalPose runs the Pose converter, which itself converts Position and Orientation,
            // so this one line makes two further nested calls.
            retval.LocalPose = (Microsoft.Robotics.PhysicalModel.Pose)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Pose_TO_Microsoft_Robotics_PhysicalModel_Pose(vptr.LocalPose);
            retval.TextureFileName = vptr.TextureFileName;
            retval.DiffuseColor = (Microsoft.Robotics.PhysicalModel.Vector4)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector4_TO_Microsoft_Robotics_PhysicalModel_Vector4(vptr.DiffuseColor);
            retval.EnableContactNotifications = vptr.EnableContactNotifications;
            // ContactFilter is null-checked because the filter converter reads Stages at once and
            // would throw on null.
            retval.ContactFilter = vptr.ContactFilter == null ? null : (Microsoft.Robotics.Simulation.Physics.ContactNotificationFilter)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_ContactNotificationFilter_TO_Microsoft_Robotics_Simulation_Physics_ContactNotificationFilter(vptr.ContactFilter);
            return retval;
        }


        /// <summary>
        /// Source-to-proxy BoxShapeProperties. It copies the same twelve members in the same order
        /// as the reverse method, sending each nested member to its source-to-proxy converter. The
        /// input must be a source BoxShapeProperties, or vptr is null and the Name read throws.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_BoxShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_BoxShapeProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.Proxy.BoxShapeProperties retval = new Microsoft.Robotics.Simulation.Physics.Proxy.BoxShapeProperties();
            Microsoft.Robotics.Simulation.Physics.BoxShapeProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.BoxShapeProperties;
            retval.Name = vptr.Name;
            retval.ShapeId = vptr.ShapeId;
            // Dimensions, LocalPose and DiffuseColor are always converted. Material, MassDensity,
            // Advanced and ContactFilter are converted only when non-null.
            retval.Dimensions = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.Dimensions);
            retval.Radius = vptr.Radius;
            // Material conversion goes on to MaterialAdvancedProperties, which in turn converts a
            // spring and an optical-property list. This single line can therefore reach three
            // levels deeper.
            retval.Material = vptr.Material == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.MaterialProperties)Transform_Microsoft_Robotics_Simulation_Physics_MaterialProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialProperties(vptr.Material);
            retval.MassDensity = vptr.MassDensity == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.MassDensity)Transform_Microsoft_Robotics_Simulation_Physics_MassDensity_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MassDensity(vptr.MassDensity);
            retval.Advanced = vptr.Advanced == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.ShapeAdvancedProperties)Transform_Microsoft_Robotics_Simulation_Physics_ShapeAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_ShapeAdvancedProperties(vptr.Advanced);
            retval.LocalPose = (Microsoft.Robotics.PhysicalModel.Proxy.Pose)Transform_Microsoft_Robotics_PhysicalModel_Pose_TO_Microsoft_Robotics_PhysicalModel_Proxy_Pose(vptr.LocalPose);
            retval.TextureFileName = vptr.TextureFileName;
            retval.DiffuseColor = (Microsoft.Robotics.PhysicalModel.Proxy.Vector4)Transform_Microsoft_Robotics_PhysicalModel_Vector4_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector4(vptr.DiffuseColor);
            retval.EnableContactNotifications = vptr.EnableContactNotifications;
            retval.ContactFilter = vptr.ContactFilter == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.ContactNotificationFilter)Transform_Microsoft_Robotics_Simulation_Physics_ContactNotificationFilter_TO_Microsoft_Robotics_Simulation_Physics_Proxy_ContactNotificationFilter(vptr.ContactFilter);
            return retval;
        }


        /// <summary>
        /// Builds source MaterialProperties. Name, Restitution, DynamicFriction, StaticFriction and
        /// MaterialIndex are assigned as is, and Advanced is converted only when non-null. The
        /// input must be a Proxy.MaterialProperties; any other object leaves vptr null and the Name
        /// read throws.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialProperties_TO_Microsoft_Robotics_Simulation_Physics_MaterialProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.MaterialProperties retval = new Microsoft.Robotics.Simulation.Physics.MaterialProperties();
            Microsoft.Robotics.Simulation.Physics.Proxy.MaterialProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.Proxy.MaterialProperties;
            retval.Name = vptr.Name;
            retval.Restitution = vptr.Restitution;
            retval.DynamicFriction = vptr.DynamicFriction;
            retval.StaticFriction = vptr.StaticFriction;
            retval.MaterialIndex = vptr.MaterialIndex;
            // The null test keeps a missing advanced block missing; the MaterialAdvancedProperties
            // converter would otherwise dereference null.
            retval.Advanced = vptr.Advanced == null ? null : (Microsoft.Robotics.Simulation.Physics.MaterialAdvancedProperties)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_MaterialAdvancedProperties(vptr.Advanced);
            return retval;
        }


        /// <summary>
        /// Reverse material converter with identical member order. Friction and restitution values
        /// pass through unchanged, with no range check in either direction.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_MaterialProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.Proxy.MaterialProperties retval = new Microsoft.Robotics.Simulation.Physics.Proxy.MaterialProperties();
            Microsoft.Robotics.Simulation.Physics.MaterialProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.MaterialProperties;
            retval.Name = vptr.Name;
            retval.Restitution = vptr.Restitution;
            retval.DynamicFriction = vptr.DynamicFriction;
            retval.StaticFriction = vptr.StaticFriction;
            retval.MaterialIndex = vptr.MaterialIndex;
            // The advanced block follows the same null rule as the proxy-to-source direction and
            // becomes a new proxy object when present.
            retval.Advanced = vptr.Advanced == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.MaterialAdvancedProperties)Transform_Microsoft_Robotics_Simulation_Physics_MaterialAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialAdvancedProperties(vptr.Advanced);
            return retval;
        }


        /// <summary>
        /// Builds source MaterialAdvancedProperties. The friction coefficients and both combine
        /// modes are assigned directly, and AnisotropyDirection is converted unconditionally as a
        /// Vector3. Spring is converted only when non-null, and the Optical list is rebuilt entry
        /// by entry. The input must be a Proxy.MaterialAdvancedProperties, or vptr is null and the
        /// first read throws.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_MaterialAdvancedProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.MaterialAdvancedProperties retval = new Microsoft.Robotics.Simulation.Physics.MaterialAdvancedProperties();
            Microsoft.Robotics.Simulation.Physics.Proxy.MaterialAdvancedProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.Proxy.MaterialAdvancedProperties;
            retval.AnisotropicStaticFriction = vptr.AnisotropicStaticFriction;
            retval.AnisotropicDynamicFriction = vptr.AnisotropicDynamicFriction;
            // AnisotropyDirection is copied component by component into a new source vector; it is
            // not normalized here.
            retval.AnisotropyDirection = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.AnisotropyDirection);
            // Spring goes through the shared SpringProperties converter, the same one joint drives
            // and joint limits use.
            retval.Spring = vptr.Spring == null ? null : (Microsoft.Robotics.PhysicalModel.SpringProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_SpringProperties_TO_Microsoft_Robotics_PhysicalModel_SpringProperties(vptr.Spring);
            retval.RestitutionCombineMode = vptr.RestitutionCombineMode;
            retval.FrictionCombineMode = vptr.FrictionCombineMode;
            // A null Optical list is skipped, leaving retval.Optical as the constructor left it;
            // an empty list becomes a new empty list.
            if (vptr.Optical != null)
            {
                retval.Optical = new List<Microsoft.Robotics.Simulation.Physics.MaterialOpticalProperties>();
                foreach (Microsoft.Robotics.Simulation.Physics.Proxy.MaterialOpticalProperties _MaterialOpticalProperties in vptr.Optical)
                {
                    // Entries keep their order and nulls stay null. Two optical entries where the
                    // first is null give a two-entry list starting with null.
                    retval.Optical.Add(_MaterialOpticalProperties == null ? null : (Microsoft.Robotics.Simulation.Physics.MaterialOpticalProperties)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialOpticalProperties_TO_Microsoft_Robotics_Simulation_Physics_MaterialOpticalProperties(_MaterialOpticalProperties));
                }

            }

            return retval;
        }


        /// <summary>
        /// Mirror of the method above into proxy types. It keeps the unconditional
        /// AnisotropyDirection conversion, the guarded Spring conversion and the entry-by-entry
        /// Optical copy.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_MaterialAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialAdvancedProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.Proxy.MaterialAdvancedProperties retval = new Microsoft.Robotics.Simulation.Physics.Proxy.MaterialAdvancedProperties();
            Microsoft.Robotics.Simulation.Physics.MaterialAdvancedProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.MaterialAdvancedProperties;
            retval.AnisotropicStaticFriction = vptr.AnisotropicStaticFriction;
            retval.AnisotropicDynamicFriction = vptr.AnisotropicDynamicFriction;
            retval.AnisotropyDirection = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.AnisotropyDirection);
            retval.Spring = vptr.Spring == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.SpringProperties)Transform_Microsoft_Robotics_PhysicalModel_SpringProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_SpringProperties(vptr.Spring);
            retval.RestitutionCombineMode = vptr.RestitutionCombineMode;
            retval.FrictionCombineMode = vptr.FrictionCombineMode;
            // The Optical list follows the same null rule as above. Each non-null entry becomes a
            // new proxy MaterialOpticalProperties with its four values copied.
            if (vptr.Optical != null)
            {
                retval.Optical = new List<Microsoft.Robotics.Simulation.Physics.Proxy.MaterialOpticalProperties>();
                foreach (Microsoft.Robotics.Simulation.Physics.MaterialOpticalProperties _MaterialOpticalProperties in vptr.Optical)
                {
                    retval.Optical.Add(_MaterialOpticalProperties == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.MaterialOpticalProperties)Transform_Microsoft_Robotics_Simulation_Physics_MaterialOpticalProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialOpticalProperties(_MaterialOpticalProperties));
                }

            }

            return retval;
        }


        /// <summary>
        /// Copies SpringCoefficient, DamperCoefficient and EquilibriumPosition into a new source
        /// SpringProperties, with no nested calls. Every caller null-checks first, because a null
        /// or other-typed input makes vptr null and the first read throws.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_SpringProperties_TO_Microsoft_Robotics_PhysicalModel_SpringProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.SpringProperties retval = new Microsoft.Robotics.PhysicalModel.SpringProperties();
            Microsoft.Robotics.PhysicalModel.Proxy.SpringProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.Proxy.SpringProperties;
            retval.SpringCoefficient = vptr.SpringCoefficient;
            retval.DamperCoefficient = vptr.DamperCoefficient;
            retval.EquilibriumPosition = vptr.EquilibriumPosition;
            return retval;
        }


        /// <summary>
        /// Proxy-bound spring copy of the same three values, with the same guarding by its callers:
        /// the material advanced, joint drive and joint limit converters. Values are copied
        /// exactly, so a spring coefficient of 50 and damper of 2 arrive as 50 and 2.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_SpringProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_SpringProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.SpringProperties retval = new Microsoft.Robotics.PhysicalModel.Proxy.SpringProperties();
            Microsoft.Robotics.PhysicalModel.SpringProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.SpringProperties;
            retval.SpringCoefficient = vptr.SpringCoefficient;
            retval.DamperCoefficient = vptr.DamperCoefficient;
            retval.EquilibriumPosition = vptr.EquilibriumPosition;
            return retval;
        }


        /// <summary>
        /// Builds a new source SphereShape carrying only SphereState, converted through the
        /// SphereShapeProperties converter when non-null. The input must be a Proxy.SphereShape;
        /// otherwise vptr is null and reading SphereState throws.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShape_TO_Microsoft_Robotics_Simulation_Physics_SphereShape(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.SphereShape retval = new Microsoft.Robotics.Simulation.Physics.SphereShape();
            Microsoft.Robotics.Simulation.Physics.Proxy.SphereShape vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.Proxy.SphereShape;
            retval.SphereState = vptr.SphereState == null ? null : (Microsoft.Robotics.Simulation.Physics.SphereShapeProperties)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_SphereShapeProperties(vptr.SphereState);
            return retval;
        }
        /// <summary>
        /// Proxy-bound sphere wrapper. Only SphereState is carried over, and a null SphereState is
        /// kept as null.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_SphereShape_TO_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShape(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.Proxy.SphereShape retval = new Microsoft.Robotics.Simulation.Physics.Proxy.SphereShape();
            Microsoft.Robotics.Simulation.Physics.SphereShape vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.SphereShape;
            retval.SphereState = vptr.SphereState == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.SphereShapeProperties)Transform_Microsoft_Robotics_Simulation_Physics_SphereShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShapeProperties(vptr.SphereState);
            return retval;
        }
        /// <summary>
        /// Builds source SphereShapeProperties with the same twelve members, guards and nested
        /// converters as the box properties conversion. Radius and Dimensions are both copied, so
        /// neither is derived from the other here.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_SphereShapeProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.SphereShapeProperties retval = new Microsoft.Robotics.Simulation.Physics.SphereShapeProperties();
            Microsoft.Robotics.Simulation.Physics.Proxy.SphereShapeProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.Proxy.SphereShapeProperties;
            retval.Name = vptr.Name;
            retval.ShapeId = vptr.ShapeId;
            // Dimensions is converted unconditionally, as in the box case.
            retval.Dimensions = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.Dimensions);
            retval.Radius = vptr.Radius;
            // Material, MassDensity and Advanced each get a freshly converted object when present;
            // null members stay null.
            retval.Material = vptr.Material == null ? null : (Microsoft.Robotics.Simulation.Physics.MaterialProperties)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialProperties_TO_Microsoft_Robotics_Simulation_Physics_MaterialProperties(vptr.Material);
            retval.MassDensity = vptr.MassDensity == null ? null : (Microsoft.Robotics.Simulation.Physics.MassDensity)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MassDensity_TO_Microsoft_Robotics_Simulation_Physics_MassDensity(vptr.MassDensity);
            retval.Advanced = vptr.Advanced == null ? null : (Microsoft.Robotics.Simulation.Physics.ShapeAdvancedProperties)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_ShapeAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_ShapeAdvancedProperties(vptr.Advanced);
            retval.LocalPose = (Microsoft.Robotics.PhysicalModel.Pose)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Pose_TO_Microsoft_Robotics_PhysicalModel_Pose(vptr.LocalPose);
            retval.TextureFileName = vptr.TextureFileName;
            retval.DiffuseColor = (Microsoft.Robotics.PhysicalModel.Vector4)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector4_TO_Microsoft_Robotics_PhysicalModel_Vector4(vptr.DiffuseColor);
            retval.EnableContactNotifications = vptr.EnableContactNotifications;
            retval.ContactFilter = vptr.ContactFilter == null ? null : (Microsoft.Robotics.Simulation.Physics.ContactNotificationFilter)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_ContactNotificationFilter_TO_Microsoft_Robotics_Simulation_Physics_ContactNotificationFilter(vptr.ContactFilter);
            return retval;
        }


        /// <summary>
        /// Proxy-bound sphere properties, a member-for-member mirror of the method above. The input
        /// must be a source SphereShapeProperties, or the Name read throws on a null vptr.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_SphereShapeProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_SphereShapeProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.Proxy.SphereShapeProperties retval = new Microsoft.Robotics.Simulation.Physics.Proxy.SphereShapeProperties();
            Microsoft.Robotics.Simulation.Physics.SphereShapeProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.SphereShapeProperties;
            retval.Name = vptr.Name;
            retval.ShapeId = vptr.ShapeId;
            retval.Dimensions = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.Dimensions);
            retval.Radius = vptr.Radius;
            retval.Material = vptr.Material == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.MaterialProperties)Transform_Microsoft_Robotics_Simulation_Physics_MaterialProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialProperties(vptr.Material);
            retval.MassDensity = vptr.MassDensity == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.MassDensity)Transform_Microsoft_Robotics_Simulation_Physics_MassDensity_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MassDensity(vptr.MassDensity);
            retval.Advanced = vptr.Advanced == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.ShapeAdvancedProperties)Transform_Microsoft_Robotics_Simulation_Physics_ShapeAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_ShapeAdvancedProperties(vptr.Advanced);
            // LocalPose and DiffuseColor go through the Pose and Vector4 converters, which cast
            // their argument directly rather than with as.
            retval.LocalPose = (Microsoft.Robotics.PhysicalModel.Proxy.Pose)Transform_Microsoft_Robotics_PhysicalModel_Pose_TO_Microsoft_Robotics_PhysicalModel_Proxy_Pose(vptr.LocalPose);
            retval.TextureFileName = vptr.TextureFileName;
            retval.DiffuseColor = (Microsoft.Robotics.PhysicalModel.Proxy.Vector4)Transform_Microsoft_Robotics_PhysicalModel_Vector4_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector4(vptr.DiffuseColor);
            retval.EnableContactNotifications = vptr.EnableContactNotifications;
            retval.ContactFilter = vptr.ContactFilter == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.ContactNotificationFilter)Transform_Microsoft_Robotics_Simulation_Physics_ContactNotificationFilter_TO_Microsoft_Robotics_Simulation_Physics_Proxy_ContactNotificationFilter(vptr.ContactFilter);
            return retval;
        }


        /// <summary>
        /// Builds a new source Joint whose only converted member is State. A null State stays null;
        /// otherwise the JointProperties converter rebuilds the connectors, projection, linear and
        /// angular data. The input must be a Proxy.Joint, or vptr is null and the State read
        /// throws; the table entity converters check ParentJoint for null before calling this.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_Joint_TO_Microsoft_Robotics_PhysicalModel_Joint(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Joint retval = new Microsoft.Robotics.PhysicalModel.Joint();
            Microsoft.Robotics.PhysicalModel.Proxy.Joint vptr = transformFrom as Microsoft.Robotics.PhysicalModel.Proxy.Joint;
            retval.State = vptr.State == null ? null : (Microsoft.Robotics.PhysicalModel.JointProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointProperties_TO_Microsoft_Robotics_PhysicalModel_JointProperties(vptr.State);
            return retval;
        }


        /// <summary>
        /// Proxy-bound joint wrapper with the same single State member and the same null rule.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Joint_TO_Microsoft_Robotics_PhysicalModel_Proxy_Joint(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.Joint retval = new Microsoft.Robotics.PhysicalModel.Proxy.Joint();
            Microsoft.Robotics.PhysicalModel.Joint vptr = transformFrom as Microsoft.Robotics.PhysicalModel.Joint;
            retval.State = vptr.State == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointProperties)Transform_Microsoft_Robotics_PhysicalModel_JointProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointProperties(vptr.State);
            return retval;
        }


        /// <summary>
        /// Builds source JointProperties. Name, MaximumForce, MaximumTorque and EnableCollisions
        /// are assigned directly, Connectors is copied as an array, and Projection, Linear and
        /// Angular are converted only when non-null. The input must be a Proxy.JointProperties;
        /// with any other type vptr is null and the Name read throws.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointProperties_TO_Microsoft_Robotics_PhysicalModel_JointProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.JointProperties retval = new Microsoft.Robotics.PhysicalModel.JointProperties();
            Microsoft.Robotics.PhysicalModel.Proxy.JointProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.Proxy.JointProperties;
            retval.Name = vptr.Name;
            // A null Connectors array is skipped and retval.Connectors keeps its constructor
            // value. An array of length zero becomes a new empty array, not null.
            if (vptr.Connectors != null)
            {
                // The new array takes its length from dimension 0 of the input, which for a
                // one-dimensional array is its Length. A two-connector array gives a two-slot
                // result.
                retval.Connectors = new Microsoft.Robotics.PhysicalModel.EntityJointConnector[vptr.Connectors.GetLength(0)];
                for (int i0 = 0; i0 < vptr.Connectors.GetLength(0); i0++)
                {
                    // Each slot is converted by index, and a null slot stays null. Connectors a,
                    // null become converted a, null, keeping slot 1 empty.
                    retval.Connectors[i0] = vptr.Connectors[i0] == null ? null : (Microsoft.Robotics.PhysicalModel.EntityJointConnector)Transform_Microsoft_Robotics_PhysicalModel_Proxy_EntityJointConnector_TO_Microsoft_Robotics_PhysicalModel_EntityJointConnector(vptr.Connectors[i0]);
                }

            }

            retval.MaximumForce = vptr.MaximumForce;
            retval.MaximumTorque = vptr.MaximumTorque;
            retval.EnableCollisions = vptr.EnableCollisions;
            // Projection, Linear and Angular are independent: any of them may be null while the
            // others are converted.
            retval.Projection = vptr.Projection == null ? null : (Microsoft.Robotics.PhysicalModel.JointProjectionProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointProjectionProperties_TO_Microsoft_Robotics_PhysicalModel_JointProjectionProperties(vptr.Projection);
            retval.Linear = vptr.Linear == null ? null : (Microsoft.Robotics.PhysicalModel.JointLinearProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointLinearProperties_TO_Microsoft_Robotics_PhysicalModel_JointLinearProperties(vptr.Linear);
            retval.Angular = vptr.Angular == null ? null : (Microsoft.Robotics.PhysicalModel.JointAngularProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointAngularProperties_TO_Microsoft_Robotics_PhysicalModel_JointAngularProperties(vptr.Angular);
            return retval;
        }


        /// <summary>
        /// Proxy-bound JointProperties with the same member order and null handling. Each connector
        /// slot maps to the same index in the new proxy array.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_JointProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.JointProperties retval = new Microsoft.Robotics.PhysicalModel.Proxy.JointProperties();
            Microsoft.Robotics.PhysicalModel.JointProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.JointProperties;
            retval.Name = vptr.Name;
            if (vptr.Connectors != null)
            {
                // The length comes from the source array's dimension 0, so the proxy array has
                // exactly as many slots as the source.
                retval.Connectors = new Microsoft.Robotics.PhysicalModel.Proxy.EntityJointConnector[vptr.Connectors.GetLength(0)];
                for (int i0 = 0; i0 < vptr.Connectors.GetLength(0); i0++)
                {
                    // Null slots stay null at their index. Non-null slots become new proxy
                    // connectors, each with three converted vectors.
                    retval.Connectors[i0] = vptr.Connectors[i0] == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.EntityJointConnector)Transform_Microsoft_Robotics_PhysicalModel_EntityJointConnector_TO_Microsoft_Robotics_PhysicalModel_Proxy_EntityJointConnector(vptr.Connectors[i0]);
                }

            }

            retval.MaximumForce = vptr.MaximumForce;
            retval.MaximumTorque = vptr.MaximumTorque;
            retval.EnableCollisions = vptr.EnableCollisions;
            // Nested joint data is converted through the proxy-bound converters, each of which
            // builds a new object.
            retval.Projection = vptr.Projection == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointProjectionProperties)Transform_Microsoft_Robotics_PhysicalModel_JointProjectionProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointProjectionProperties(vptr.Projection);
            retval.Linear = vptr.Linear == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointLinearProperties)Transform_Microsoft_Robotics_PhysicalModel_JointLinearProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointLinearProperties(vptr.Linear);
            retval.Angular = vptr.Angular == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointAngularProperties)Transform_Microsoft_Robotics_PhysicalModel_JointAngularProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointAngularProperties(vptr.Angular);
            return retval;
        }


        /// <summary>
        /// Builds source JointLinearProperties. The three motion modes are assigned directly, and
        /// XDrive, YDrive, ZDrive and MotionLimit are each converted separately when non-null. The
        /// two drive targets are converted unconditionally as Vector3 values. The input must be a
        /// Proxy.JointLinearProperties, or the first read throws on a null vptr.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointLinearProperties_TO_Microsoft_Robotics_PhysicalModel_JointLinearProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.JointLinearProperties retval = new Microsoft.Robotics.PhysicalModel.JointLinearProperties();
            Microsoft.Robotics.PhysicalModel.Proxy.JointLinearProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.Proxy.JointLinearProperties;
            retval.XMotionMode = vptr.XMotionMode;
            retval.YMotionMode = vptr.YMotionMode;
            retval.ZMotionMode = vptr.ZMotionMode;
            // The three drive members are converted one at a time. A single proxy drive object
            // used for both X and Y therefore yields two separate source drives.
            retval.XDrive = vptr.XDrive == null ? null : (Microsoft.Robotics.PhysicalModel.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_JointDriveProperties(vptr.XDrive);
            retval.YDrive = vptr.YDrive == null ? null : (Microsoft.Robotics.PhysicalModel.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_JointDriveProperties(vptr.YDrive);
            retval.ZDrive = vptr.ZDrive == null ? null : (Microsoft.Robotics.PhysicalModel.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_JointDriveProperties(vptr.ZDrive);
            retval.MotionLimit = vptr.MotionLimit == null ? null : (Microsoft.Robotics.PhysicalModel.JointLimitProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_JointLimitProperties(vptr.MotionLimit);
            // Target position and velocity are converted without a null check, as with every
            // Vector3 member here.
            retval.DriveTargetPosition = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.DriveTargetPosition);
            retval.DriveTargetVelocity = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.DriveTargetVelocity);
            return retval;
        }
        /// <summary>
        /// Proxy-bound mirror of the linear-properties converter; the same one-object-per-axis rule
        /// holds for the drives.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_JointLinearProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointLinearProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.JointLinearProperties retval = new Microsoft.Robotics.PhysicalModel.Proxy.JointLinearProperties();
            Microsoft.Robotics.PhysicalModel.JointLinearProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.JointLinearProperties;
            retval.XMotionMode = vptr.XMotionMode;
            retval.YMotionMode = vptr.YMotionMode;
            retval.ZMotionMode = vptr.ZMotionMode;
            retval.XDrive = vptr.XDrive == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties(vptr.XDrive);
            retval.YDrive = vptr.YDrive == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties(vptr.YDrive);
            retval.ZDrive = vptr.ZDrive == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties(vptr.ZDrive);
            retval.MotionLimit = vptr.MotionLimit == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointLimitProperties)Transform_Microsoft_Robotics_PhysicalModel_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties(vptr.MotionLimit);
            // Drive targets are copied component by component into new proxy vectors.
            retval.DriveTargetPosition = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.DriveTargetPosition);
            retval.DriveTargetVelocity = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.DriveTargetVelocity);
            return retval;
        }


        /// <summary>
        /// Builds source JointDriveProperties. Mode and ForceLimit are assigned directly, and
        /// Spring is converted through the shared spring converter only when non-null. The input
        /// must be a Proxy.JointDriveProperties; any other object gives a null vptr and the Mode
        /// read throws, so every drive member is null-checked by its caller.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_JointDriveProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.JointDriveProperties retval = new Microsoft.Robotics.PhysicalModel.JointDriveProperties();
            Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties;
            retval.Mode = vptr.Mode;
            retval.Spring = vptr.Spring == null ? null : (Microsoft.Robotics.PhysicalModel.SpringProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_SpringProperties_TO_Microsoft_Robotics_PhysicalModel_SpringProperties(vptr.Spring);
            retval.ForceLimit = vptr.ForceLimit;
            return retval;
        }
        /// <summary>
        /// Proxy-bound drive conversion with the same Mode, Spring and ForceLimit handling.
        /// ForceLimit passes through unchanged, with no bound applied.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties retval = new Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties();
            Microsoft.Robotics.PhysicalModel.JointDriveProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.JointDriveProperties;
            retval.Mode = vptr.Mode;
            retval.Spring = vptr.Spring == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.SpringProperties)Transform_Microsoft_Robotics_PhysicalModel_SpringProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_SpringProperties(vptr.Spring);
            retval.ForceLimit = vptr.ForceLimit;
            return retval;
        }


        /// <summary>
        /// Copies ProjectionMode and the two thresholds into a new source
        /// JointProjectionProperties, with no nested calls and no validation of the thresholds. The
        /// JointProperties converter checks Projection for null before calling this.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointProjectionProperties_TO_Microsoft_Robotics_PhysicalModel_JointProjectionProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.JointProjectionProperties retval = new Microsoft.Robotics.PhysicalModel.JointProjectionProperties();
            Microsoft.Robotics.PhysicalModel.Proxy.JointProjectionProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.Proxy.JointProjectionProperties;
            retval.ProjectionMode = vptr.ProjectionMode;
            retval.ProjectionDistanceThreshold = vptr.ProjectionDistanceThreshold;
            retval.ProjectionAngleThreshold = vptr.ProjectionAngleThreshold;
            return retval;
        }
        /// <summary>
        /// Proxy-bound projection copy of the same three values.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_JointProjectionProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointProjectionProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.JointProjectionProperties retval = new Microsoft.Robotics.PhysicalModel.Proxy.JointProjectionProperties();
            Microsoft.Robotics.PhysicalModel.JointProjectionProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.JointProjectionProperties;
            retval.ProjectionMode = vptr.ProjectionMode;
            retval.ProjectionDistanceThreshold = vptr.ProjectionDistanceThreshold;
            retval.ProjectionAngleThreshold = vptr.ProjectionAngleThreshold;
            return retval;
        }


        /// <summary>
        /// Builds source EntityJointConnector. EntityName is assigned directly, and the normal,
        /// axis and connect point each become a new source Vector3. The connector carries its
        /// entity only as a name, so no entity object is converted here. Null slots are filtered
        /// out by the JointProperties loop before this is called.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_EntityJointConnector_TO_Microsoft_Robotics_PhysicalModel_EntityJointConnector(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.EntityJointConnector retval = new Microsoft.Robotics.PhysicalModel.EntityJointConnector();
            Microsoft.Robotics.PhysicalModel.Proxy.EntityJointConnector vptr = transformFrom as Microsoft.Robotics.PhysicalModel.Proxy.EntityJointConnector;
            retval.EntityName = vptr.EntityName;
            retval.JointNormal = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.JointNormal);
            retval.JointAxis = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.JointAxis);
            retval.JointConnectPoint = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.JointConnectPoint);
            return retval;
        }
        /// <summary>
        /// Proxy-bound connector: the name is copied and the three vectors are converted with no
        /// null check.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_EntityJointConnector_TO_Microsoft_Robotics_PhysicalModel_Proxy_EntityJointConnector(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.EntityJointConnector retval = new Microsoft.Robotics.PhysicalModel.Proxy.EntityJointConnector();
            Microsoft.Robotics.PhysicalModel.EntityJointConnector vptr = transformFrom as Microsoft.Robotics.PhysicalModel.EntityJointConnector;
            retval.EntityName = vptr.EntityName;
            retval.JointNormal = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.JointNormal);
            retval.JointAxis = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.JointAxis);
            retval.JointConnectPoint = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.JointConnectPoint);
            return retval;
        }


        /// <summary>
        /// Leaf converter for Vector3 that copies X, Y and Z into a new source vector. The input is
        /// cast directly instead of with as, so an argument of another type throws
        /// InvalidCastException here rather than producing a null vptr, and a null argument also
        /// throws. Callers pass Vector3 members with no null check. A proxy vector (1, 2, 3) comes
        /// back as a source vector (1, 2, 3).
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Vector3 retval = new Microsoft.Robotics.PhysicalModel.Vector3();
            Microsoft.Robotics.PhysicalModel.Proxy.Vector3 vptr = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)transformFrom;
            retval.X = vptr.X;
            retval.Y = vptr.Y;
            retval.Z = vptr.Z;
            return retval;
        }
        /// <summary>
        /// Reverse leaf converter for Vector3 with the same direct cast. Components are copied
        /// without rounding or scaling.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.Vector3 retval = new Microsoft.Robotics.PhysicalModel.Proxy.Vector3();
            Microsoft.Robotics.PhysicalModel.Vector3 vptr = (Microsoft.Robotics.PhysicalModel.Vector3)transformFrom;
            retval.X = vptr.X;
            retval.Y = vptr.Y;
            retval.Z = vptr.Z;
            return retval;
        }


        /// <summary>
        /// Builds source EntityState. Name and Flags are assigned directly, and Assets and
        /// MassDensity are converted only when non-null. Pose is converted unconditionally, and
        /// both velocities are converted as Vector3 values. The input must be a Proxy.EntityState;
        /// the table entity converters check State for null before calling, since a null here would
        /// fail at the Name read.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Proxy_EntityState_TO_Microsoft_Robotics_Simulation_EntityState(object transformFrom)
        {
            Microsoft.Robotics.Simulation.EntityState retval = new Microsoft.Robotics.Simulation.EntityState();
            Microsoft.Robotics.Simulation.Proxy.EntityState vptr = transformFrom as Microsoft.Robotics.Simulation.Proxy.EntityState;
            retval.Name = vptr.Name;
            retval.Assets = vptr.Assets == null ? null : (Microsoft.Robotics.Simulation.RenderingAssets)Transform_Microsoft_Robotics_Simulation_Proxy_RenderingAssets_TO_Microsoft_Robotics_Simulation_RenderingAssets(vptr.Assets);
            // Pose conversion converts position and orientation in turn, giving a new source pose.
            retval.Pose = (Microsoft.Robotics.PhysicalModel.Pose)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Pose_TO_Microsoft_Robotics_PhysicalModel_Pose(vptr.Pose);
            retval.Velocity = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.Velocity);
            retval.AngularVelocity = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.AngularVelocity);
            // This MassDensity conversion is separate from any on the shapes, so the entity and
            // its shapes never end up sharing one converted object.
            retval.MassDensity = vptr.MassDensity == null ? null : (Microsoft.Robotics.Simulation.Physics.MassDensity)Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MassDensity_TO_Microsoft_Robotics_Simulation_Physics_MassDensity(vptr.MassDensity);
            retval.Flags = vptr.Flags;
            return retval;
        }


        /// <summary>
        /// Proxy-bound EntityState with the same members, order and null rules as the method above.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_EntityState_TO_Microsoft_Robotics_Simulation_Proxy_EntityState(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Proxy.EntityState retval = new Microsoft.Robotics.Simulation.Proxy.EntityState();
            Microsoft.Robotics.Simulation.EntityState vptr = transformFrom as Microsoft.Robotics.Simulation.EntityState;
            retval.Name = vptr.Name;
            // Rendering assets are converted only when present; a null Assets stays null in the
            // proxy state.
            retval.Assets = vptr.Assets == null ? null : (Microsoft.Robotics.Simulation.Proxy.RenderingAssets)Transform_Microsoft_Robotics_Simulation_RenderingAssets_TO_Microsoft_Robotics_Simulation_Proxy_RenderingAssets(vptr.Assets);
            retval.Pose = (Microsoft.Robotics.PhysicalModel.Proxy.Pose)Transform_Microsoft_Robotics_PhysicalModel_Pose_TO_Microsoft_Robotics_PhysicalModel_Proxy_Pose(vptr.Pose);
            retval.Velocity = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.Velocity);
            retval.AngularVelocity = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.AngularVelocity);
            retval.MassDensity = vptr.MassDensity == null ? null : (Microsoft.Robotics.Simulation.Physics.Proxy.MassDensity)Transform_Microsoft_Robotics_Simulation_Physics_MassDensity_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MassDensity(vptr.MassDensity);
            retval.Flags = vptr.Flags;
            return retval;
        }


        /// <summary>
        /// Copies Mesh, DefaultTexture and Effect into a new source RenderingAssets by direct
        /// assignment, with no nested converter. The EntityState converter checks Assets for null
        /// before calling this.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Proxy_RenderingAssets_TO_Microsoft_Robotics_Simulation_RenderingAssets(object transformFrom)
        {
            Microsoft.Robotics.Simulation.RenderingAssets retval = new Microsoft.Robotics.Simulation.RenderingAssets();
            Microsoft.Robotics.Simulation.Proxy.RenderingAssets vptr = transformFrom as Microsoft.Robotics.Simulation.Proxy.RenderingAssets;
            retval.Mesh = vptr.Mesh;
            retval.DefaultTexture = vptr.DefaultTexture;
            retval.Effect = vptr.Effect;
            return retval;
        }
        /// <summary>
        /// Proxy-bound rendering assets: the same three members are assigned as is.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_RenderingAssets_TO_Microsoft_Robotics_Simulation_Proxy_RenderingAssets(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Proxy.RenderingAssets retval = new Microsoft.Robotics.Simulation.Proxy.RenderingAssets();
            Microsoft.Robotics.Simulation.RenderingAssets vptr = transformFrom as Microsoft.Robotics.Simulation.RenderingAssets;
            retval.Mesh = vptr.Mesh;
            retval.DefaultTexture = vptr.DefaultTexture;
            retval.Effect = vptr.Effect;
            return retval;
        }


        /// <summary>
        /// Builds source MassDensity. Mass, Density and both damping values are assigned directly,
        /// and InertiaTensor and CenterOfMass are converted unconditionally as a Vector3 and a
        /// Pose. Mass and Density are copied independently; neither is computed from the other
        /// here. The input must be a Proxy.MassDensity, or the Mass read throws on a null vptr.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MassDensity_TO_Microsoft_Robotics_Simulation_Physics_MassDensity(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.MassDensity retval = new Microsoft.Robotics.Simulation.Physics.MassDensity();
            Microsoft.Robotics.Simulation.Physics.Proxy.MassDensity vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.Proxy.MassDensity;
            retval.Mass = vptr.Mass;
            retval.InertiaTensor = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.InertiaTensor);
            // CenterOfMass runs the Pose converter, which adds a Vector3 and a Quaternion
            // conversion.
            retval.CenterOfMass = (Microsoft.Robotics.PhysicalModel.Pose)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Pose_TO_Microsoft_Robotics_PhysicalModel_Pose(vptr.CenterOfMass);
            retval.Density = vptr.Density;
            retval.LinearDamping = vptr.LinearDamping;
            retval.AngularDamping = vptr.AngularDamping;
            return retval;
        }
        /// <summary>
        /// Proxy-bound MassDensity with the same members. The damping values are copied as is, with
        /// no range check.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_MassDensity_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MassDensity(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.Proxy.MassDensity retval = new Microsoft.Robotics.Simulation.Physics.Proxy.MassDensity();
            Microsoft.Robotics.Simulation.Physics.MassDensity vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.MassDensity;
            retval.Mass = vptr.Mass;
            retval.InertiaTensor = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.InertiaTensor);
            retval.CenterOfMass = (Microsoft.Robotics.PhysicalModel.Proxy.Pose)Transform_Microsoft_Robotics_PhysicalModel_Pose_TO_Microsoft_Robotics_PhysicalModel_Proxy_Pose(vptr.CenterOfMass);
            retval.Density = vptr.Density;
            retval.LinearDamping = vptr.LinearDamping;
            retval.AngularDamping = vptr.AngularDamping;
            return retval;
        }


        /// <summary>
        /// Builds source ShapeAdvancedProperties. MassSpaceIntertiaTensor is converted as a
        /// Vector3, while the damping values, PhysicsCalculationPasses and IsTrigger are assigned
        /// directly. The shape property converters check Advanced for null before calling this.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_Proxy_ShapeAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_ShapeAdvancedProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.ShapeAdvancedProperties retval = new Microsoft.Robotics.Simulation.Physics.ShapeAdvancedProperties();
            Microsoft.Robotics.Simulation.Physics.Proxy.ShapeAdvancedProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.Proxy.ShapeAdvancedProperties;
            retval.MassSpaceIntertiaTensor = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.MassSpaceIntertiaTensor);
            retval.LinearDamping = vptr.LinearDamping;
            retval.AngularDamping = vptr.AngularDamping;
            retval.PhysicsCalculationPasses = vptr.PhysicsCalculationPasses;
            retval.IsTrigger = vptr.IsTrigger;
            return retval;
        }


        /// <summary>
        /// Proxy-bound shape advanced properties. PhysicsCalculationPasses is copied unchanged,
        /// whatever its value.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_ShapeAdvancedProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_ShapeAdvancedProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.Proxy.ShapeAdvancedProperties retval = new Microsoft.Robotics.Simulation.Physics.Proxy.ShapeAdvancedProperties();
            Microsoft.Robotics.Simulation.Physics.ShapeAdvancedProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.ShapeAdvancedProperties;
            retval.MassSpaceIntertiaTensor = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.MassSpaceIntertiaTensor);
            retval.LinearDamping = vptr.LinearDamping;
            retval.AngularDamping = vptr.AngularDamping;
            retval.PhysicsCalculationPasses = vptr.PhysicsCalculationPasses;
            retval.IsTrigger = vptr.IsTrigger;
            return retval;
        }


        /// <summary>
        /// Builds a source Pose from its Position, through the Vector3 converter, and its
        /// Orientation, through the Quaternion converter. The input is cast directly, so a wrong
        /// type throws InvalidCastException, and callers pass pose members without a null check. A
        /// pose at (0, 1, 0) with orientation (0, 0, 0, 1) comes back with the same seven numbers.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_Pose_TO_Microsoft_Robotics_PhysicalModel_Pose(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Pose retval = new Microsoft.Robotics.PhysicalModel.Pose();
            Microsoft.Robotics.PhysicalModel.Proxy.Pose vptr = (Microsoft.Robotics.PhysicalModel.Proxy.Pose)transformFrom;
            retval.Position = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.Position);
            retval.Orientation = (Microsoft.Robotics.PhysicalModel.Quaternion)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Quaternion(vptr.Orientation);
            return retval;
        }


        /// <summary>
        /// Proxy-bound pose conversion with the same direct cast and the same two nested
        /// conversions.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Pose_TO_Microsoft_Robotics_PhysicalModel_Proxy_Pose(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.Pose retval = new Microsoft.Robotics.PhysicalModel.Proxy.Pose();
            Microsoft.Robotics.PhysicalModel.Pose vptr = (Microsoft.Robotics.PhysicalModel.Pose)transformFrom;
            retval.Position = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.Position);
            retval.Orientation = (Microsoft.Robotics.PhysicalModel.Proxy.Quaternion)Transform_Microsoft_Robotics_PhysicalModel_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion(vptr.Orientation);
            return retval;
        }


        /// <summary>
        /// Copies the quaternion components X, Y, Z and W into a new source Quaternion, using a
        /// direct cast as the vector converters do. The values are not normalized, so (0, 0, 0, 2)
        /// stays (0, 0, 0, 2).
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Quaternion(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Quaternion retval = new Microsoft.Robotics.PhysicalModel.Quaternion();
            Microsoft.Robotics.PhysicalModel.Proxy.Quaternion vptr = (Microsoft.Robotics.PhysicalModel.Proxy.Quaternion)transformFrom;
            retval.X = vptr.X;
            retval.Y = vptr.Y;
            retval.Z = vptr.Z;
            retval.W = vptr.W;
            return retval;
        }
        /// <summary>
        /// Proxy-bound quaternion copy, component for component, with no normalization.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.Quaternion retval = new Microsoft.Robotics.PhysicalModel.Proxy.Quaternion();
            Microsoft.Robotics.PhysicalModel.Quaternion vptr = (Microsoft.Robotics.PhysicalModel.Quaternion)transformFrom;
            retval.X = vptr.X;
            retval.Y = vptr.Y;
            retval.Z = vptr.Z;
            retval.W = vptr.W;
            return retval;
        }


        /// <summary>
        /// Copies X, Y, Z and W into a new source Vector4, with the same direct cast as the other
        /// leaf converters. It is used for DiffuseColor on both shape property types.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector4_TO_Microsoft_Robotics_PhysicalModel_Vector4(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Vector4 retval = new Microsoft.Robotics.PhysicalModel.Vector4();
            Microsoft.Robotics.PhysicalModel.Proxy.Vector4 vptr = (Microsoft.Robotics.PhysicalModel.Proxy.Vector4)transformFrom;
            retval.X = vptr.X;
            retval.Y = vptr.Y;
            retval.Z = vptr.Z;
            retval.W = vptr.W;
            return retval;
        }
        /// <summary>
        /// Proxy-bound Vector4 copy; the components pass through unchanged.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Vector4_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector4(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.Vector4 retval = new Microsoft.Robotics.PhysicalModel.Proxy.Vector4();
            Microsoft.Robotics.PhysicalModel.Vector4 vptr = (Microsoft.Robotics.PhysicalModel.Vector4)transformFrom;
            retval.X = vptr.X;
            retval.Y = vptr.Y;
            retval.Z = vptr.Z;
            retval.W = vptr.W;
            return retval;
        }


        /// <summary>
        /// Copies Stages and the normal and friction force thresholds into a new source
        /// ContactNotificationFilter. Both shape property converters check ContactFilter for null
        /// before calling, since a null vptr would throw at the Stages read.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_Proxy_ContactNotificationFilter_TO_Microsoft_Robotics_Simulation_Physics_ContactNotificationFilter(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.ContactNotificationFilter retval = new Microsoft.Robotics.Simulation.Physics.ContactNotificationFilter();
            Microsoft.Robotics.Simulation.Physics.Proxy.ContactNotificationFilter vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.Proxy.ContactNotificationFilter;
            retval.Stages = vptr.Stages;
            retval.NormalForceThreshold = vptr.NormalForceThreshold;
            retval.FrictionForceThreshold = vptr.FrictionForceThreshold;
            return retval;
        }
        /// <summary>
        /// Proxy-bound filter copy; the thresholds pass through unchanged.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_ContactNotificationFilter_TO_Microsoft_Robotics_Simulation_Physics_Proxy_ContactNotificationFilter(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.Proxy.ContactNotificationFilter retval = new Microsoft.Robotics.Simulation.Physics.Proxy.ContactNotificationFilter();
            Microsoft.Robotics.Simulation.Physics.ContactNotificationFilter vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.ContactNotificationFilter;
            retval.Stages = vptr.Stages;
            retval.NormalForceThreshold = vptr.NormalForceThreshold;
            retval.FrictionForceThreshold = vptr.FrictionForceThreshold;
            return retval;
        }


        /// <summary>
        /// Copies WaveLength and the three reflectance and transmittance values into a new source
        /// MaterialOpticalProperties. It is called once per non-null entry of the Optical list, and
        /// that loop keeps null entries out.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialOpticalProperties_TO_Microsoft_Robotics_Simulation_Physics_MaterialOpticalProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.MaterialOpticalProperties retval = new Microsoft.Robotics.Simulation.Physics.MaterialOpticalProperties();
            Microsoft.Robotics.Simulation.Physics.Proxy.MaterialOpticalProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.Proxy.MaterialOpticalProperties;
            retval.WaveLength = vptr.WaveLength;
            retval.DiffuseReflectance = vptr.DiffuseReflectance;
            retval.SpecularReflectance = vptr.SpecularReflectance;
            retval.Transmittance = vptr.Transmittance;
            return retval;
        }
        /// <summary>
        /// Proxy-bound optical copy, called for each non-null list entry.
        /// </summary>
        public static object Transform_Microsoft_Robotics_Simulation_Physics_MaterialOpticalProperties_TO_Microsoft_Robotics_Simulation_Physics_Proxy_MaterialOpticalProperties(object transformFrom)
        {
            Microsoft.Robotics.Simulation.Physics.Proxy.MaterialOpticalProperties retval = new Microsoft.Robotics.Simulation.Physics.Proxy.MaterialOpticalProperties();
            Microsoft.Robotics.Simulation.Physics.MaterialOpticalProperties vptr = transformFrom as Microsoft.Robotics.Simulation.Physics.MaterialOpticalProperties;
            retval.WaveLength = vptr.WaveLength;
            retval.DiffuseReflectance = vptr.DiffuseReflectance;
            retval.SpecularReflectance = vptr.SpecularReflectance;
            retval.Transmittance = vptr.Transmittance;
            return retval;
        }


        /// <summary>
        /// Builds source JointAngularProperties. The swing and twist modes and GearRatio are
        /// assigned directly, and the four limits and three drives are each converted only when
        /// non-null. DriveTargetOrientation and DriveTargetVelocity are converted unconditionally.
        /// The JointProperties converter checks Angular for null before calling this.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointAngularProperties_TO_Microsoft_Robotics_PhysicalModel_JointAngularProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.JointAngularProperties retval = new Microsoft.Robotics.PhysicalModel.JointAngularProperties();
            Microsoft.Robotics.PhysicalModel.Proxy.JointAngularProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.Proxy.JointAngularProperties;
            retval.Swing1Mode = vptr.Swing1Mode;
            retval.Swing2Mode = vptr.Swing2Mode;
            retval.TwistMode = vptr.TwistMode;
            // Each limit is converted on its own. The same limit object used for Swing1Limit and
            // Swing2Limit therefore produces two distinct source limits.
            retval.Swing1Limit = vptr.Swing1Limit == null ? null : (Microsoft.Robotics.PhysicalModel.JointLimitProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_JointLimitProperties(vptr.Swing1Limit);
            retval.Swing2Limit = vptr.Swing2Limit == null ? null : (Microsoft.Robotics.PhysicalModel.JointLimitProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_JointLimitProperties(vptr.Swing2Limit);
            retval.UpperTwistLimit = vptr.UpperTwistLimit == null ? null : (Microsoft.Robotics.PhysicalModel.JointLimitProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_JointLimitProperties(vptr.UpperTwistLimit);
            retval.LowerTwistLimit = vptr.LowerTwistLimit == null ? null : (Microsoft.Robotics.PhysicalModel.JointLimitProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_JointLimitProperties(vptr.LowerTwistLimit);
            // Swing, twist and slerp drives go through the same drive converter, and each call
            // builds its own object.
            retval.SwingDrive = vptr.SwingDrive == null ? null : (Microsoft.Robotics.PhysicalModel.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_JointDriveProperties(vptr.SwingDrive);
            retval.TwistDrive = vptr.TwistDrive == null ? null : (Microsoft.Robotics.PhysicalModel.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_JointDriveProperties(vptr.TwistDrive);
            retval.SlerpDrive = vptr.SlerpDrive == null ? null : (Microsoft.Robotics.PhysicalModel.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_JointDriveProperties(vptr.SlerpDrive);
            // The orientation target goes through the Quaternion converter and the velocity target
            // through the Vector3 converter.
            retval.DriveTargetOrientation = (Microsoft.Robotics.PhysicalModel.Quaternion)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Quaternion(vptr.DriveTargetOrientation);
            retval.DriveTargetVelocity = (Microsoft.Robotics.PhysicalModel.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Proxy_Vector3_TO_Microsoft_Robotics_PhysicalModel_Vector3(vptr.DriveTargetVelocity);
            retval.GearRatio = vptr.GearRatio;
            return retval;
        }
        /// <summary>
        /// Proxy-bound angular properties with the same seven guarded members and two unconditional
        /// targets.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_JointAngularProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointAngularProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.JointAngularProperties retval = new Microsoft.Robotics.PhysicalModel.Proxy.JointAngularProperties();
            Microsoft.Robotics.PhysicalModel.JointAngularProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.JointAngularProperties;
            retval.Swing1Mode = vptr.Swing1Mode;
            retval.Swing2Mode = vptr.Swing2Mode;
            retval.TwistMode = vptr.TwistMode;
            retval.Swing1Limit = vptr.Swing1Limit == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointLimitProperties)Transform_Microsoft_Robotics_PhysicalModel_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties(vptr.Swing1Limit);
            retval.Swing2Limit = vptr.Swing2Limit == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointLimitProperties)Transform_Microsoft_Robotics_PhysicalModel_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties(vptr.Swing2Limit);
            retval.UpperTwistLimit = vptr.UpperTwistLimit == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointLimitProperties)Transform_Microsoft_Robotics_PhysicalModel_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties(vptr.UpperTwistLimit);
            retval.LowerTwistLimit = vptr.LowerTwistLimit == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointLimitProperties)Transform_Microsoft_Robotics_PhysicalModel_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties(vptr.LowerTwistLimit);
            retval.SwingDrive = vptr.SwingDrive == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties(vptr.SwingDrive);
            retval.TwistDrive = vptr.TwistDrive == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties(vptr.TwistDrive);
            retval.SlerpDrive = vptr.SlerpDrive == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.JointDriveProperties)Transform_Microsoft_Robotics_PhysicalModel_JointDriveProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointDriveProperties(vptr.SlerpDrive);
            // The targets are converted without a null check, and GearRatio is copied as stored.
            retval.DriveTargetOrientation = (Microsoft.Robotics.PhysicalModel.Proxy.Quaternion)Transform_Microsoft_Robotics_PhysicalModel_Quaternion_TO_Microsoft_Robotics_PhysicalModel_Proxy_Quaternion(vptr.DriveTargetOrientation);
            retval.DriveTargetVelocity = (Microsoft.Robotics.PhysicalModel.Proxy.Vector3)Transform_Microsoft_Robotics_PhysicalModel_Vector3_TO_Microsoft_Robotics_PhysicalModel_Proxy_Vector3(vptr.DriveTargetVelocity);
            retval.GearRatio = vptr.GearRatio;
            return retval;
        }


        /// <summary>
        /// Builds source JointLimitProperties. LimitThreshold and Restitution are assigned
        /// directly, and Spring is converted through the shared spring converter when non-null. It
        /// is reached from the linear MotionLimit and the four angular limits, each of which is
        /// null-checked first.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_JointLimitProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.JointLimitProperties retval = new Microsoft.Robotics.PhysicalModel.JointLimitProperties();
            Microsoft.Robotics.PhysicalModel.Proxy.JointLimitProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.Proxy.JointLimitProperties;
            retval.LimitThreshold = vptr.LimitThreshold;
            retval.Restitution = vptr.Restitution;
            retval.Spring = vptr.Spring == null ? null : (Microsoft.Robotics.PhysicalModel.SpringProperties)Transform_Microsoft_Robotics_PhysicalModel_Proxy_SpringProperties_TO_Microsoft_Robotics_PhysicalModel_SpringProperties(vptr.Spring);
            return retval;
        }
        /// <summary>
        /// Proxy-bound limit copy. A null Spring stays null, and the threshold is not checked
        /// against any range.
        /// </summary>
        public static object Transform_Microsoft_Robotics_PhysicalModel_JointLimitProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_JointLimitProperties(object transformFrom)
        {
            Microsoft.Robotics.PhysicalModel.Proxy.JointLimitProperties retval = new Microsoft.Robotics.PhysicalModel.Proxy.JointLimitProperties();
            Microsoft.Robotics.PhysicalModel.JointLimitProperties vptr = transformFrom as Microsoft.Robotics.PhysicalModel.JointLimitProperties;
            retval.LimitThreshold = vptr.LimitThreshold;
            retval.Restitution = vptr.Restitution;
            retval.Spring = vptr.Spring == null ? null : (Microsoft.Robotics.PhysicalModel.Proxy.SpringProperties)Transform_Microsoft_Robotics_PhysicalModel_SpringProperties_TO_Microsoft_Robotics_PhysicalModel_Proxy_SpringProperties(vptr.Spring);
            return retval;
        }
        #endregion

    }
}
