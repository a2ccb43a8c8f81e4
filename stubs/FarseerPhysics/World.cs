// Stand-in for the FarseerPhysics library, written for this game from its callers in src/.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Contacts;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Called when two fixtures start touching: true makes them collide, false lets them pass
    /// through each other until they separate.
    /// </summary>
    public delegate bool BeginContactDelegate(Contact contact);

    public delegate void EndContactDelegate(Contact contact);

    /// <summary>
    /// Called for each fixture a ray enters, nearest first. Returns -1 to ignore the fixture, 0 to
    /// stop, a fraction to clip the ray there, or 1 to go on.
    /// </summary>
    public delegate float RayCastCallback(Fixture fixture, Vector2 point, Vector2 normal, float fraction);

    public class ContactManager
    {
        public BeginContactDelegate BeginContact;
        public EndContactDelegate EndContact;
    }

    /// <summary>
    /// Holds the bodies, moves them, and finds and resolves their contacts. Every shape is taken
    /// as an axis-aligned box or edge.
    /// </summary>
    public class World
    {
        // No body moves more than this in one substep, so nothing passes through an edge.
        private const float MaxMove = 0.03f;
        // A resting body keeps this gap (half a pixel) from what it rests on, and bodies this
        // close count as touching.
        private const float Skin = 0.005f;
        // Rounding tolerance.
        private const float Slop = 0.0001f;

        public Vector2 Gravity;
        public ContactManager ContactManager = new ContactManager();

        private List<Body> bodies = new List<Body>();
        private Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
        private int fixtureCount;

        public World(Vector2 gravity)
        {
            Gravity = gravity;
        }

        internal void AddBody(Body body)
        {
            bodies.Add(body);
        }

        internal void RemoveBody(Body body)
        {
            bodies.Remove(body);
            foreach (Fixture f in body.FixtureList)
                RemoveContacts(f);
        }

        internal int NextFixtureId()
        {
            return fixtureCount++;
        }

        internal void RemoveContacts(Fixture fixture)
        {
            List<long> gone = new List<long>();
            foreach (KeyValuePair<long, Contact> pair in contacts)
            {
                if (pair.Value.FixtureA == fixture || pair.Value.FixtureB == fixture)
                    gone.Add(pair.Key);
            }
            foreach (long key in gone)
                contacts.Remove(key);
        }

        /// <summary>
        /// Applies gravity and forces to the dynamic bodies, then moves every body that is not
        /// static in substeps short enough that none moves more than MaxMove, resolving contacts
        /// after each.
        /// </summary>
        public void Step(float dt)
        {
            float maxSpeed = 0;
            foreach (Body b in bodies)
            {
                if (b.BodyType == BodyType.Dynamic)
                {
                    Vector2 acceleration = b.IgnoreGravity ? Vector2.Zero : Gravity * b.GravityScale;
                    if (b.Mass > 0)
                        acceleration += b.Force / b.Mass;
                    b.LinearVelocity += acceleration * dt;
                }
                b.Force = Vector2.Zero;
                if (b.BodyType != BodyType.Static)
                    maxSpeed = Math.Max(maxSpeed, b.LinearVelocity.Length());
            }

            int substeps = Math.Max(1, (int)Math.Ceiling(maxSpeed * dt / MaxMove));
            float h = dt / substeps;
            for (int i = 0; i < substeps; i++)
            {
                foreach (Body b in bodies)
                {
                    if (b.BodyType != BodyType.Static)
                        b.Position += b.LinearVelocity * h;
                }
                Collide();
            }
        }

        /// <summary>
        /// One colliding pair of bodies, with the restitution and friction of its fixtures.
        /// </summary>
        private class Collision
        {
            public Body A;
            public Body B;
            public float Restitution;
            public float Friction = float.MaxValue;
            public float Face;
        }

        private static bool Touching(Vector2 aMin, Vector2 aMax, Vector2 bMin, Vector2 bMax)
        {
            float reach = Skin + Slop;
            return aMin.X <= bMax.X + reach && bMin.X <= aMax.X + reach &&
                   aMin.Y <= bMax.Y + reach && bMin.Y <= aMax.Y + reach;
        }

        /// <summary>
        /// Begins and ends contacts between touching fixtures, then resolves the colliding pairs,
        /// the widest contact first, so a body resting across two tiles is held up by their tops
        /// and does not catch on the side edges between them.
        /// </summary>
        private void Collide()
        {
            Body[] all = bodies.ToArray();
            HashSet<long> touching = new HashSet<long>();
            List<Collision> collisions = new List<Collision>();

            for (int i = 0; i < all.Length; i++)
            {
                Body a = all[i];
                if (a.BodyType == BodyType.Static)
                    continue;
                // Bodies only move in Step and Resolve, so a's bounds hold for this whole pass.
                Vector2 aMin = a.Min, aMax = a.Max;
                for (int j = 0; j < all.Length; j++)
                {
                    Body b = all[j];
                    if (j == i || (b.BodyType != BodyType.Static && j < i))
                        continue;
                    if (a.Disposed)
                        break;
                    if (b.Disposed || !Touching(aMin, aMax, b.Min, b.Max))
                        continue;

                    Collision collision = null;
                    foreach (Fixture fa in a.FixtureList.ToArray())
                    {
                        foreach (Fixture fb in b.FixtureList.ToArray())
                        {
                            if (a.Disposed || b.Disposed || !Touching(fa.Min, fa.Max, fb.Min, fb.Max))
                                continue;
                            long key = fa.Id < fb.Id ? ((long)fa.Id << 32) | (uint)fb.Id : ((long)fb.Id << 32) | (uint)fa.Id;
                            touching.Add(key);
                            Contact contact;
                            if (!contacts.TryGetValue(key, out contact))
                            {
                                contact = new Contact(fa, fb);
                                contacts[key] = contact;
                                contact.Enabled = ContactManager.BeginContact == null || ContactManager.BeginContact(contact);
                            }
                            if (contact.Enabled)
                            {
                                if (collision == null)
                                {
                                    collision = new Collision();
                                    collision.A = a;
                                    collision.B = b;
                                }
                                collision.Restitution = Math.Max(collision.Restitution, Math.Max(fa.Restitution, fb.Restitution));
                                collision.Friction = Math.Min(collision.Friction, (float)Math.Sqrt(fa.Friction * fb.Friction));
                            }
                        }
                    }
                    if (collision != null && !a.Disposed && !b.Disposed &&
                        (a.BodyType == BodyType.Dynamic || b.BodyType == BodyType.Dynamic))
                    {
                        collision.Face = Face(a, b);
                        collisions.Add(collision);
                    }
                }
            }

            List<long> ended = new List<long>();
            foreach (long key in contacts.Keys)
            {
                if (!touching.Contains(key))
                    ended.Add(key);
            }
            foreach (long key in ended)
            {
                Contact contact = contacts[key];
                contacts.Remove(key);
                if (ContactManager.EndContact != null)
                    ContactManager.EndContact(contact);
            }

            collisions.Sort(delegate(Collision c1, Collision c2) { return c2.Face.CompareTo(c1.Face); });
            foreach (Collision c in collisions)
            {
                if (!c.A.Disposed && !c.B.Disposed)
                    Resolve(c);
            }
        }

        // How far a must move along x and y to leave b, either way.
        private static Vector2 Penetration(Vector2 aMin, Vector2 aMax, Vector2 bMin, Vector2 bMax)
        {
            return new Vector2(Math.Min(aMax.X - bMin.X, bMax.X - aMin.X), Math.Min(aMax.Y - bMin.Y, bMax.Y - aMin.Y));
        }

        /// <summary>
        /// The length of the contact across the axis it is resolved on.
        /// </summary>
        private static float Face(Body a, Body b)
        {
            Vector2 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            Vector2 pen = Penetration(aMin, aMax, bMin, bMax);
            if (pen.X < pen.Y)
                return Math.Min(aMax.Y, bMax.Y) - Math.Max(aMin.Y, bMin.Y);
            return Math.Min(aMax.X, bMax.X) - Math.Max(aMin.X, bMin.X);
        }

        /// <summary>
        /// Moves the dynamic body (or both, shared by mass) out along the axis of least
        /// penetration, to the side its centre is on, until the gap is Skin; then removes the
        /// velocity into the surface, sends it back times the restitution, and slows the motion
        /// along the surface by the friction.
        /// </summary>
        private void Resolve(Collision c)
        {
            Body a = c.A, b = c.B;
            Vector2 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            Vector2 pen = Penetration(aMin, aMax, bMin, bMax);
            if (pen.X < -Skin - Slop || pen.Y < -Skin - Slop)
                return;

            Vector2 centres = (aMin + aMax - bMin - bMax) / 2;
            Vector2 relative = a.LinearVelocity - b.LinearVelocity;
            Vector2 normal;
            float depth;
            if (pen.X < pen.Y)
            {
                normal = new Vector2(Side(centres.X, relative.X), 0);
                depth = normal.X > 0 ? bMax.X - aMin.X : aMax.X - bMin.X;
            }
            else
            {
                normal = new Vector2(0, Side(centres.Y, relative.Y));
                depth = normal.Y > 0 ? bMax.Y - aMin.Y : aMax.Y - bMin.Y;
            }

            depth += Skin;
            float inverseA = InverseMass(a), inverseB = InverseMass(b);
            float shareA = inverseA / (inverseA + inverseB), shareB = inverseB / (inverseA + inverseB);
            if (depth > 0)
            {
                a.Position += normal * depth * shareA;
                b.Position -= normal * depth * shareB;
            }

            float into = Vector2.Dot(relative, normal);
            if (into < 0)
            {
                float bounce = -(1 + c.Restitution) * into;
                Vector2 change = normal * bounce;
                Vector2 along = relative - normal * into;
                float speed = along.Length();
                if (speed > 0)
                    change -= along / speed * Math.Min(speed, c.Friction * bounce);
                a.LinearVelocity += change * shareA;
                b.LinearVelocity -= change * shareB;
            }
        }

        // +1 when a's centre lies on the positive side; on a tie, against a's motion.
        private static float Side(float centres, float relative)
        {
            if (centres != 0)
                return Math.Sign(centres);
            return relative > 0 ? -1 : 1;
        }

        private static float InverseMass(Body body)
        {
            if (body.BodyType != BodyType.Dynamic)
                return 0;
            return body.Mass > 0 ? 1 / body.Mass : 1;
        }

        /// <summary>
        /// Calls the callback for each fixture the segment from point1 to point2 enters, nearest
        /// first. A box the segment starts inside or on is not hit; an edge is hit where the
        /// segment crosses or touches it.
        /// </summary>
        public void RayCast(RayCastCallback callback, Vector2 point1, Vector2 point2)
        {
            Vector2 d = point2 - point1;
            List<Fixture> hitFixtures = new List<Fixture>();
            List<float> hitFractions = new List<float>();
            List<Vector2> hitNormals = new List<Vector2>();
            foreach (Body body in bodies)
            {
                foreach (Fixture f in body.FixtureList)
                {
                    float fraction;
                    Vector2 normal;
                    if (Enters(f, point1, d, out fraction, out normal))
                    {
                        int k = 0;
                        while (k < hitFractions.Count && hitFractions[k] <= fraction)
                            k++;
                        hitFixtures.Insert(k, f);
                        hitFractions.Insert(k, fraction);
                        hitNormals.Insert(k, normal);
                    }
                }
            }

            float maxFraction = 1;
            for (int k = 0; k < hitFixtures.Count; k++)
            {
                if (hitFractions[k] > maxFraction)
                    break;
                if (hitFixtures[k].Body.Disposed)
                    continue;
                float result = callback(hitFixtures[k], point1 + d * hitFractions[k], hitNormals[k], hitFractions[k]);
                if (result == 0)
                    return;
                if (result > 0 && result < maxFraction)
                    maxFraction = result;
            }
        }

        /// <summary>
        /// Where the ray from p along d first enters the fixture's bounds, as a fraction of d.
        /// </summary>
        private static bool Enters(Fixture f, Vector2 p, Vector2 d, out float fraction, out Vector2 normal)
        {
            fraction = 0;
            normal = Vector2.Zero;
            Vector2 min = f.Min - new Vector2(Slop), max = f.Max + new Vector2(Slop);
            bool inside = p.X >= min.X && p.X <= max.X && p.Y >= min.Y && p.Y <= max.Y;
            if (inside)
            {
                if (!f.Shape.IsEdge)
                    return false;
                normal = -Vector2.Normalize(d);
                return true;
            }

            float enter = 0, exit = 1;
            for (int axis = 0; axis < 2; axis++)
            {
                float start = axis == 0 ? p.X : p.Y;
                float delta = axis == 0 ? d.X : d.Y;
                float low = axis == 0 ? min.X : min.Y;
                float high = axis == 0 ? max.X : max.Y;
                if (delta == 0)
                {
                    if (start < low || start > high)
                        return false;
                    continue;
                }
                float t1 = (low - start) / delta, t2 = (high - start) / delta;
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > enter)
                {
                    enter = near;
                    normal = axis == 0 ? new Vector2(-Math.Sign(delta), 0) : new Vector2(0, -Math.Sign(delta));
                }
                exit = Math.Min(exit, far);
            }
            if (enter > exit)
                return false;
            fraction = enter;
            return true;
        }
    }
}
