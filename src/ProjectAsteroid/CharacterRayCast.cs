using System.Collections.Generic;
using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterRayCast : MonoBehaviour
    {
        [SerializeField]
        GameObject raycastEdgeSphere;

        [SerializeField]
        LayerMask layerMaskGround;

        [SerializeField]
        CharacterActionsData characterActions;

        // Collider
        CapsuleCollider CapsuleCollider;

        // Character Collider Coords
        private float front;
        private float back;
        private float left;
        private float right;
        private float bottom;
        private float top;

        // RayCast Distances
        private float groundDistance;
        private float ceilingDistance;

        // Collider Spheres List
        public List<GameObject> bottomSpheres = new List<GameObject>();
        public List<GameObject> topSpheres = new List<GameObject>();

        /// <summary>
        /// Collects Collider Position Coords, then uses those coords to later generate spheres around the collider
        /// </summary>
        private void Awake()
        {
            // Bounds must be read first; every sphere position below is derived from them.
            GetColliderPositions();

            // Creates the colliders for the sphere cast
            AddingSpheresBottom(out GameObject bottomFront, out GameObject bottomBack, out GameObject bottomLeft, out GameObject bottomRight);
            AddingSpheresTop(out GameObject topFront, out GameObject topBack, out GameObject topLeft, out GameObject topRight);

            // Sets the parent of those colliders to this gameobject
            SetSpheresToBottom(bottomFront, bottomBack, bottomLeft, bottomRight);
            SetSpheresToTop(topFront, topBack, topLeft, topRight);

            // Puts the spheres in a list so they can be accessed and modified.
            BottomList(bottomFront, bottomBack, bottomLeft, bottomRight);
            TopList(topFront, topBack, topLeft, topRight);

            // Sets the Bottom colliders magnitude
            BottomSpheresMagnitude(bottomFront, bottomBack, bottomLeft, bottomRight, out float bottomBackFront, out float bottomLeftRight);

            // Sets the top colliders magnitude
            float topLeftRight = TopSphereMagnitude(topLeft, topRight);


            // generates additional spheres for raycasting around the characters collider
            GenerateSpheresBottom(bottomBack, bottomLeft, bottomBackFront, bottomLeftRight);
            // Both loops start at i = 0, so the first generated sphere sits on the corner sphere
            // already listed.
            GenerateSpheresTop(topLeft, topLeftRight);

            //Assign Raycasting distances
            AssignRayDistances();


        }
        /// <summary>
        /// Generates sphere for the top of the Characters Axis
        /// </summary>
        /// <param name="topLeft"></param>
        /// <param name="topLeftRight"></param>
        private void GenerateSpheresTop(GameObject topLeft, float topLeftRight)
        {
            // Four steps of width over four reach only three quarters of the way, leaving the far
            // right edge to topRight.
            for (int i = 0; i < 4; i++)
            {
                Vector3 newTopLeftPosition = topLeft.transform.position + (Vector3.right * topLeftRight * i);

                GameObject newTopLeftSphere = CreateEdgeSphere(newTopLeftPosition);
                newTopLeftSphere.transform.parent = transform;
                topSpheres.Add(newTopLeftSphere);
            }
        }

        /// <summary>
        /// Generates sphere for the Bottom of the Characters Axis
        /// </summary>
        /// <param name="bottomBack"></param>
        /// <param name="bottomLeft"></param>
        /// <param name="bottomBackFront"></param>
        /// <param name="bottomLeftRight"></param>
        private void GenerateSpheresBottom(GameObject bottomBack, GameObject bottomLeft, float bottomBackFront, float bottomLeftRight)
        {
            // Six steps of width over six span from back to just before front and from left to
            // just before right.
            for (int i = 0; i < 6; i++)
            {
                Vector3 newBottomBackPosition = bottomBack.transform.position + (Vector3.forward * bottomBackFront * i);
                Vector3 newBottomLeftPosition = bottomLeft.transform.position + (Vector3.right * bottomLeftRight * i);

                GameObject newBottomBackSphere = CreateEdgeSphere(newBottomBackPosition);
                GameObject newBottomLeftSphere = CreateEdgeSphere(newBottomLeftPosition);

                newBottomBackSphere.transform.parent = transform;
                newBottomLeftSphere.transform.parent = transform;

                bottomSpheres.Add(newBottomBackSphere);
                bottomSpheres.Add(newBottomLeftSphere);

            }
        }

        /// <summary>
        /// Do Magnitude calcs for the top spheres
        /// </summary>
        /// <param name="topLeft"></param>
        /// <param name="topRight"></param>
        /// <returns></returns>
        private static float TopSphereMagnitude(GameObject topLeft, GameObject topRight)
        {
            // Left to right distance over four; a 0.8 wide top gives spheres 0.2 apart.
            return (topLeft.transform.position - topRight.transform.position).magnitude / 4;
        }

        /// <summary>
        /// Do magnitude calcs for botttom spheres
        /// </summary>
        /// <param name="bottomFront"></param>
        /// <param name="bottomBack"></param>
        /// <param name="bottomLeft"></param>
        /// <param name="bottomRight"></param>
        /// <param name="bottomBackFront"></param>
        /// <param name="bottomLeftRight"></param>
        private static void BottomSpheresMagnitude(GameObject bottomFront, GameObject bottomBack, GameObject bottomLeft, GameObject bottomRight, out float bottomBackFront, out float bottomLeftRight)
        {
            bottomBackFront = (bottomFront.transform.position - bottomBack.transform.position).magnitude / 6;
            bottomLeftRight = (bottomLeft.transform.position - bottomRight.transform.position).magnitude / 6;
        }

        /// <summary>
        /// Adds the spheres on the top of the characters collider to a list
        /// </summary>
        /// <param name="topFront"></param>
        /// <param name="topBack"></param>
        /// <param name="topLeft"></param>
        /// <param name="topRight"></param>
        private void TopList(GameObject topFront, GameObject topBack, GameObject topLeft, GameObject topRight)
        {
            topSpheres.Add(topFront);
            topSpheres.Add(topBack);
            topSpheres.Add(topLeft);
            topSpheres.Add(topRight);
        }

        /// <summary>
        /// Adds the spheres on the bottom of the characters collider to a list
        /// </summary>
        /// <param name="bottomFront"></param>
        /// <param name="bottomBack"></param>
        /// <param name="bottomLeft"></param>
        /// <param name="bottomRight"></param>
        private void BottomList(GameObject bottomFront, GameObject bottomBack, GameObject bottomLeft, GameObject bottomRight)
        {
            bottomSpheres.Add(bottomFront);
            bottomSpheres.Add(bottomBack);
            bottomSpheres.Add(bottomLeft);
            bottomSpheres.Add(bottomRight);
        }

        /// <summary>
        /// Assigns the parent of the top collider spheres
        /// </summary>
        /// <param name="topFront"></param>
        /// <param name="topBack"></param>
        /// <param name="topLeft"></param>
        /// <param name="topRight"></param>
        private void SetSpheresToTop(GameObject topFront, GameObject topBack, GameObject topLeft, GameObject topRight)
        {
            topFront.transform.parent = this.transform;
            topBack.transform.parent = this.transform;
            topLeft.transform.parent = this.transform;
            topRight.transform.parent = this.transform;
        }

        /// <summary>
        /// Assigns the parent of the bottom collider spheres
        /// </summary>
        /// <param name="bottomFront"></param>
        /// <param name="bottomBack"></param>
        /// <param name="bottomLeft"></param>
        /// <param name="bottomRight"></param>
        private void SetSpheresToBottom(GameObject bottomFront, GameObject bottomBack, GameObject bottomLeft, GameObject bottomRight)
        {
            bottomFront.transform.parent = transform;
            bottomBack.transform.parent = transform;
            bottomLeft.transform.parent = transform;
            bottomRight.transform.parent = transform;
        }

        /// <summary>
        /// Creates the Spheres that will be used on the top of the Character's collider
        /// </summary>
        /// <param name="topFront"></param>
        /// <param name="topBack"></param>
        /// <param name="topLeft"></param>
        /// <param name="topRight"></param>
        private void AddingSpheresTop(out GameObject topFront, out GameObject topBack, out GameObject topLeft, out GameObject topRight)
        {
            // Top spheres sit 0.38 below the collider top so the up rays start inside the capsule.
            topFront = CreateEdgeSphere(new Vector3(transform.position.x, top - 0.38f, front));

            topBack = CreateEdgeSphere(new Vector3(transform.position.x, top - 0.38f, back));

            topLeft = CreateEdgeSphere(new Vector3(left, top - 0.38f, transform.position.z));

            topRight = CreateEdgeSphere(new Vector3(right, top - 0.38f, transform.position.z));
        }

        /// <summary>
        /// Creates the Sheres that will be used on the bottom of the Character's Collider
        /// </summary>
        /// <param name="bottomFront"></param>
        /// <param name="bottomBack"></param>
        /// <param name="bottomLeft"></param>
        /// <param name="bottomRight"></param>
        private void AddingSpheresBottom(out GameObject bottomFront, out GameObject bottomBack, out GameObject bottomLeft, out GameObject bottomRight)
        {
            // Bottom spheres sit 0.10 above the collider bottom so down rays start just above the
            // feet.
            bottomFront = CreateEdgeSphere(new Vector3(transform.position.x, bottom + 0.10f, front));

            bottomBack = CreateEdgeSphere(new Vector3(transform.position.x, bottom + 0.10f, back));

            bottomLeft = CreateEdgeSphere(new Vector3(left, bottom + 0.10f, transform.position.z));

            bottomRight = CreateEdgeSphere(new Vector3(right, bottom + 0.10f, transform.position.z));
        }

        /// <summary>
        /// Uses world bounds, so the result depends on the object's position and rotation when
        /// Awake runs.
        /// </summary>
        private void GetColliderPositions()
        {
            CapsuleCollider = GetComponent<CapsuleCollider>();
            front = CapsuleCollider.bounds.center.z + CapsuleCollider.bounds.extents.z;
            back = CapsuleCollider.bounds.center.z - CapsuleCollider.bounds.extents.z;
            left = CapsuleCollider.bounds.center.x - CapsuleCollider.bounds.extents.x;
            right = CapsuleCollider.bounds.center.x + CapsuleCollider.bounds.extents.x;
            bottom = CapsuleCollider.bounds.center.y - CapsuleCollider.bounds.extents.y;
            top = CapsuleCollider.bounds.center.y + CapsuleCollider.bounds.extents.y;
        }

        /// <summary>
        /// Read once, so changing the distances on the asset later has no effect here.
        /// </summary>
        private void AssignRayDistances()
        {
            groundDistance = characterActions.GroundDistance;
            ceilingDistance = characterActions.CeilingDistance;
        }

        // Update is called once per frame
        void Update()
        {
            // Results are written to the shared asset each frame for other scripts to read.
            characterActions.IsGrounded = IsGrounded();
            characterActions.IsCeiling = IsCeiling();
        }

        void OnDrawGizmos()
        {
            foreach (var sphere in bottomSpheres)
            {
                // The gizmo ray has no layer mask, so it can show red where IsGrounded still
                // returns false.
                if (Physics.Raycast(sphere.transform.position, Vector3.down, out RaycastHit _, groundDistance))
                {
                    Debug.DrawRay(sphere.transform.position, Vector3.down * groundDistance, Color.red);
                }
                else
                {
                    Debug.DrawRay(sphere.transform.position, Vector3.down * groundDistance, Color.green);
                }
            }

            foreach (var sphere in topSpheres)
            {
                if (Physics.Raycast(sphere.transform.position, Vector3.up, out RaycastHit _, ceilingDistance))
                {
                    Debug.DrawRay(sphere.transform.position, Vector3.up * ceilingDistance, Color.red);
                }
                else
                {
                    Debug.DrawRay(sphere.transform.position, Vector3.up * ceilingDistance, Color.green);
                }
            }
        }

        /// <summary>
        /// Detects if the character is on the ground
        /// </summary>
        /// <returns></returns>
        public bool IsGrounded()
        {
            // True as soon as any one bottom ray hits the ground mask within groundDistance; false
            // with an empty list.
            foreach (var sphere in bottomSpheres)
            {
                if (Physics.Raycast(sphere.transform.position, Vector3.down, out RaycastHit _, groundDistance, layerMaskGround))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Detects if there is anything above the character
        /// </summary>
        /// <returns></returns>
        public bool IsCeiling()
        {
            // Uses the same ground mask as the floor check, so only those layers count as ceiling.
            foreach (var sphere in topSpheres)
            {
                if (Physics.Raycast(sphere.transform.position, Vector3.up, out RaycastHit _, ceilingDistance, layerMaskGround))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates a sphere and sets its position in the world
        /// </summary>
        /// <param name="spherePostion"></param>
        /// <returns></returns>
        public GameObject CreateEdgeSphere(Vector3 spherePostion)
        {
            // Spheres are created at world positions without a parent; callers parent them
            // afterwards.
            return Instantiate(raycastEdgeSphere, spherePostion, Quaternion.identity);
        }

    }
}
